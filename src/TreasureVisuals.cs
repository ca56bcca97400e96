using UnityEngine;

/// <summary>
/// Shows the treasure visuals and hides them 
/// when track open and car is near the treasure 
/// works on a trigger collider
/// </summary>
public class TreasureVisuals : MonoBehaviour
{
    
    public GameObject VisualsGameObject;
    private void OnTriggerEnter(Collider other) {

        if (other.CompareTag("Player")) {
            // Visuals toggle only in free roam. In other states they keep whatever state they
            // already had.
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState) {
                ShowVisuals();
            }
        }
    }

    private void OnTriggerExit(Collider other) {

        if (other.CompareTag("Player")) {
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState) {
                HideVisuals();
            }
        }
    }

    // enables the gameobject which contains the visuals 
    void ShowVisuals() {
        VisualsGameObject.SetActive(true);
    }

    // disables the gameobject which contains the visuals 
    void HideVisuals() {
        VisualsGameObject.SetActive(false);
    }

    /// <summary>
    /// Starts hidden, so visuals appear only after the Player enters during free roam.
    /// </summary>
    private void Start() {
        
        HideVisuals();
    }
}
