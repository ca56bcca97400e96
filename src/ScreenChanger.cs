/*
 * Loads the scene after the active one in build order when a Player collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenChanger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
           SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        }
    }
}
