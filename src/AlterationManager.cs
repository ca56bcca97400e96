/*
 * Switches the alteration menu between its paint, spoiler and engine sub-panels. Each public
 * method activates one panel and deactivates the other two, so after any call exactly one of the
 * three is visible. A static instance is claimed in Start and the object is kept across scene
 * loads. AlterationState opens the menu on the paint panel, which gives the same result as
 * PaintAlteration.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlterationManager : MonoBehaviour
{
    /// <summary>
    /// This is assigned in Start rather than Awake, so another script reading it during its own
    /// Awake still sees null.
    /// </summary>
    public static AlterationManager instance = null;


    //When Belongs to Alteration Menu
    #region Alteration Menu UI Variables

    //Alteration Menu Object Collection
    public GameObject alterationMenuObj;
    public Slider redSlider;
    public Slider greenSlider;
    public Slider blueSlider;
    public Image colorSample;
    public GameObject paintObj;
    public GameObject spoilerObj;
    public GameObject engineObj;
    #endregion


    //Use this for initializing
    void Start()
    {
        //Singleton Exception Shizz
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        // This keeps the object alive across scene loads, so the panel references must live under
        // this object or in a scene that persists.
        DontDestroyOnLoad(this.gameObject);
       
       
    }

    


    //When Alteration button is pressed in garage state
    public void AlterationState()
    {
        paintObj.SetActive(true);
        spoilerObj.SetActive(false);
        engineObj.SetActive(false);
    }

    public void PaintAlteration()
    {
        paintObj.SetActive(true);
        spoilerObj.SetActive(false);
        engineObj.SetActive(false);
    }

    public void SpoilerAlteration()
    {
        spoilerObj.SetActive(true);
        paintObj.SetActive(false);
        engineObj.SetActive(false);
    }
    public void EngineAlteration()
    {
        engineObj.SetActive(true);
        spoilerObj.SetActive(false);
        paintObj.SetActive(false);
    }
}
