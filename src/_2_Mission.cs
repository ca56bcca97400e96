using UnityEngine;

public class _2_Mission : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Method Called when Cut Scene completes
    public void ChangeState()
    {
        Debug.Log("ReceievedMessage");
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionState);
    }

    //Method Called when Cutscene is ongoing
    public void NoCSStateYet()
    {
        Debug.Log("ReceievedCutsceneStartMessage");
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionCompleteState);
    }
}
