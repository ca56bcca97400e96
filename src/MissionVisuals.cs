/*
 * Shows a mission's name and star sprite while the player stands inside its trigger during free
 * roam. At start it finds the Mission on a parent and hides the visuals. Entering refreshes the
 * stars and name and turns both to the player's rotation. Exiting hides them again.
 */
using TMPro;
using UnityEngine;

public class MissionVisuals : MonoBehaviour
{
    public Mission _Mission;
    public Sprite[] StarSprites;
    public SpriteRenderer StarSpriteRenderer;
    public TextMeshPro _textMesh;
    public GameObject VisualsGameObject;

    
   
    // Use this for initialization
	void Start ()
    {
        // Runs before the first refresh because both the sprite lookup and the name read come from
        // this mission.
        _Mission = GetComponentInParent<Mission>();
        UpdateStarsInfo();

        HideVisuals();
    }


    void UpdateStarsInfo()
    {
        // StarsEarned is used directly as an array index, so StarSprites needs an entry for every
        // value it can take.
        StarSpriteRenderer.sprite = StarSprites[_Mission.StarsEarned];
        _textMesh.text = _Mission.MissionName;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")&&GameManager.instance.CurrentState==GameManager.GameState.FreeRoamState)
        {
            UpdateStarsInfo();
            ShowVisuals(other.transform);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")&&GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
        {
            HideVisuals();
        }
    }
    

    void ShowVisuals(Transform _transform)
    {
        Debug.Log("GoT Called");
        StarSpriteRenderer.transform.rotation = _transform.rotation;
        _textMesh.transform.rotation = _transform.rotation;
        VisualsGameObject.SetActive(true);
    }

    void HideVisuals()
    {
        VisualsGameObject.SetActive(false);
    }
}
