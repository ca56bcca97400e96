/*
 * Entering this trigger as the player resets the player through the game manager.
 */
using UnityEngine;

public class MissionPlayerResetter : MonoBehaviour
{

#region Built In Methods
    

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.instance.ResetPlayer();
            // The reset happens in every state; only the congratulation message is limited to free
            // roam.
            if (GameManager.instance.CurrentState==GameManager.GameState.FreeRoamState)
            {
                Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Normal,
                    "Congrates, you reached the end of the world");
            }
        }
    }

    #endregion
}
