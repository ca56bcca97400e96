/*
 * Drives a loading screen. StartGame shows the loading UI and starts a coroutine that waits one
 * second, loads scene index 2, then loads scene 3 additively. It maps each operation's progress
 * onto the fill image and the percentage text. The first load is kept from activating until Unity
 * holds it at 0.9 progress. The second half of the bar covers the additive load, after which
 * LoadingDoneGameObject is shown. The one-scene overload maps a single load onto the full 0–100%
 * range.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {
    
    AsyncOperation ao;
    AsyncOperation ao2;

    public GameObject loadingScreenBG;
    public Slider progBar;
    public Text loadingText;
    public Image loadingImage;
    public Text textIndicator;
    public GameObject LoadingDoneGameObject;
    void Start() {
        // The image stays hidden and empty until StartGame turns the loading UI on.
        loadingImage.gameObject.SetActive(false);

        loadingImage.fillAmount = 0;
        textIndicator.text = string.Empty;
    }
    private IEnumerator LoadLevelWithRealProgress(int _level) {
        yield return new WaitForSeconds(1f);
        ao = SceneManager.LoadSceneAsync(_level);
        ao.allowSceneActivation = false;

        while (!ao.isDone) {
            loadingImage.fillAmount = ao.progress;   
            loadingText.text = "Loading  " + (int)(ao.progress * 100) + "%";
            // With scene activation blocked, Unity stops progress at exactly 0.9, so this
            // comparison is what releases the scene.
            if (ao.progress == 0.9f) {
                loadingImage.fillAmount = 1;
                loadingText.text = "Loading Done ";
                ao.allowSceneActivation = true;
            }

            Debug.Log(ao.progress);

            yield return null;
        }
    }
    /// <summary>
    /// Splits the bar into two halves: the first load fills 0 to 0.5, and the additive load fills
    /// 0.5 to 1.
    /// </summary>
    private IEnumerator LoadLevelWithRealProgress(int _level1 , int _level2) {
        yield return new WaitForSeconds(1f);
        ao = SceneManager.LoadSceneAsync(_level1);
        ao.allowSceneActivation = false;

        while (!ao.isDone) {
            loadingImage.fillAmount = ao.progress/2;   
            // For example, progress 0.5 gives fill 0.25 and the text "Loading  25%". The text
            // peaks at 45% while activation is blocked.
            loadingText.text = "Loading  " + (int)(ao.progress * 50) + "%";
            if (ao.progress == 0.9f) {
                loadingImage.fillAmount = .5f;
                ao.allowSceneActivation = true;
            }

            Debug.Log(ao.progress);

            yield return null;
        }
        
        // Activation is left at its default here, so this load runs straight through to done.
        ao2 = SceneManager.LoadSceneAsync(_level2, LoadSceneMode.Additive);
        
        while (!ao2.isDone) {
            loadingImage.fillAmount = .5f + ao2.progress/2;   
            // For example, progress 0.4 gives 20 + 50, so the text reads "Loading  70%".
            loadingText.text = "Loading  " + ((int)(ao2.progress * 50) + 50) + "%";
            if (ao2.progress == 0.9f) {
                
                loadingImage.fillAmount = 1f;
                
            }

            Debug.Log(ao2.progress);

            yield return null;
        }
        // Shown only after both scenes have finished loading.
        LoadingDoneGameObject.SetActive(true);

    }
    public void StartGame() {
        loadingScreenBG.SetActive(true);
        progBar.gameObject.SetActive(true);
        loadingText.gameObject.SetActive(true);
        loadingImage.gameObject.SetActive(true);
        StartCoroutine(LoadLevelWithRealProgress(2,3));

    }

    public void PlayLevel() {
        // Requires StartGame to have created ao2 first; before that, ao2 is null.
        ao2.allowSceneActivation = true;

    }
    
}
