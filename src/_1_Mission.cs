/*
 * Scripted hooks for one mission. ChangeToStart points GameManager at mission 0 and starts the
 * sibling Mission component from its cutscene. EvaluateStars turns a distance into a percentage of
 * the DistanceLimit found on a nested child and awards 1 to 3 stars through the active vehicle's
 * MissionCompleteCar coroutine.
 */
using UnityEngine;
using UnityEngine.Playables;

public class _1_Mission : MonoBehaviour
{
    public PlayableDirector cutscene;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    #region Methods to be called outside

    //Gets called when cut scene ends
    public void ChangeToStart()
    {
        // The index is set before starting, so GameManager's mission buttons address this mission
        // as entry 0 of missionArray.
        GameManager.instance.currentMission = 0;

        gameObject.GetComponent<Mission>().StartMissionFromCS();
    }

    //Called when cut scene is ongoing
    public void NoCSStateYet()
    {
    }

    public void EvaluateStars(int distance)
    {
        // The limit is read from the component three children deep on child 0, so that hierarchy
        // must exist or this throws.
        float percentageD = (distance / transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<C_High_way_race_mission_special>().DistanceLimit) * 100;

        // Under 10% gives 1 star, under 20% gives 2 and under 100% gives 3, while 100% or more
        // falls back to 1. Example: a limit of 1000 and a distance of 150 gives 15%, which is 2
        // stars.
        if (percentageD < 10) { StartCoroutine(GameManager.instance.VehicleSpecsInstance.MissionCompleteCar(0f, 1)); }
        else if (percentageD < 20) { StartCoroutine(GameManager.instance.VehicleSpecsInstance.MissionCompleteCar(0f, 2)); }
        else if (percentageD < 100) { StartCoroutine(GameManager.instance.VehicleSpecsInstance.MissionCompleteCar(0f, 3)); }
        else { StartCoroutine(GameManager.instance.VehicleSpecsInstance.MissionCompleteCar(0f, 1)); }
    }
    #endregion
}
