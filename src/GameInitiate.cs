/*
 * Shows the loading screen, then loads the next scene in build order asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class GameInitiate : MonoBehaviour
{
    public GameObject LoadingScreen;


    public void StartGame()
    {
        LoadingScreen.SetActive(true);
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
