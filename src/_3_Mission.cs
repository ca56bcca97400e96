using UnityEngine;

public class _3_Mission : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #region Methods to be Called outside
    public void ChangeState()
    {
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionState);
    }

    public void NoCSStateYet()
    {
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionCompleteState);
    }
    #endregion
}
