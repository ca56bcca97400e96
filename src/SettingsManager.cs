/*
 * Changes player settings and applies them at once. Each toggle or cycle method reads the current
 * value through PlayerPrefsManager, stores the next one, updates its button label and pushes the
 * result to RCC, QualitySettings, the input mapper or SoundManager. ChangeControls and
 * ChangeSensitivity delegate the applying step to ChangeController and SetSensitivity, which
 * GameManager also calls directly at start-up. The class claims a static instance and persists
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SettingsManager : MonoBehaviour 
{
    public static SettingsManager instance = null;

    GameObject _player;

    public Text controlsTypeButtonText;

    public Text graphicsTypeButtonText;

    public Text SoundText;

    public Sprite SoundOn;
    public Sprite SoundOff;

    public Text musicText;

    public Sprite MusicOn;
    public Sprite MusicOff;

    public Text Sensitivityext;


    //When Button Has more than 2 States change To this way
    private void Awake()
    {
        //Singleton Shit
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }


    /// <summary>
    /// 0, 1 and 2 map to touch, tilt and button control. Each is saved, labelled and applied to
    /// RCC. Any other number does nothing.
    /// </summary>
    public void ChangeController(int controllerNumber)
    {
        switch (controllerNumber)
        {
            case 0:
                {   
                    PlayerPrefsManager.SetControlsIndex(0);
                    controlsTypeButtonText.text = "Touch";
                    RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
                    break;
                }
            case 1:
                {   
                    PlayerPrefsManager.SetControlsIndex(1);
                    controlsTypeButtonText.text = "Tilt";
                    RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
                    break;
                }
            case 2:
                {   
                    PlayerPrefsManager.SetControlsIndex(2);
                    controlsTypeButtonText.text = "Button";
                    RCC.SetMobileController(RCC_Settings.MobileController.SteeringWheel);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public void ChangeControls()
    {
        // The stored index advances 0 to 1 to 2 and back to 0, then ChangeController applies it,
        // saving and labelling it a second time. An index outside 0 to 2 is left unchanged.
        switch (PlayerPrefsManager.GetControlsIndex())
        {
            case 0:
                {  
                    PlayerPrefsManager.SetControlsIndex(1);
                    controlsTypeButtonText.text = "Tilt";
                    break;
                }
            case 1:
                {
                    PlayerPrefsManager.SetControlsIndex(2);
                    controlsTypeButtonText.text = "Button";
                    break;
                }
            case 2:
                {
                    PlayerPrefsManager.SetControlsIndex(0);
                    controlsTypeButtonText.text = "Touch";
                    break;
                }
            default:
                {
                    break;
                }
        }
        ChangeController(PlayerPrefsManager.GetControlsIndex());
    }
    public void ChangeGraphics()
    {
        // Graphics cycle 0 to 1 to 2 and back to 0, and any unknown stored value resets to 0. The
        // stored value is used directly as a QualitySettings level, so levels 0 to 2 must exist in
        // the project.
        switch (PlayerPrefsManager.GetGraphics())
        {
            case 0:
                {
                    PlayerPrefsManager.setGraphics(1);
                    QualitySettings.SetQualityLevel(1);
                    Debug.Log("Changed Graphics.");
                    graphicsTypeButtonText.text = "Normal";
                    break;
                }
            case 1:
                {
                    PlayerPrefsManager.setGraphics(2);
                    QualitySettings.SetQualityLevel(2);
                    Debug.Log("Changed Graphics.");
                    graphicsTypeButtonText.text = "High";
                    break;
                }
            case 2:
                {
                    PlayerPrefsManager.setGraphics(0);
                    QualitySettings.SetQualityLevel(0);
                    Debug.Log("Changed Graphics.");
                    graphicsTypeButtonText.text = "Low";
                    break;
                }
            default:
                {
                    PlayerPrefsManager.setGraphics(0);
                    QualitySettings.SetQualityLevel(0);
                    Debug.Log("Changed Graphics.");
                    graphicsTypeButtonText.text = "Low";
                    break;
                }
        }
        // Fog is on only at the highest setting, 2, and is re-evaluated after every change.
        RenderSettings.fog = PlayerPrefsManager.GetGraphics() == 2;
        OptimizeShaders();
        OptimizeTerrain();
        CameraManager.Instance.ChangeCameraViewAmount();
    }

    public void ChangeSensitivity()
    {
        // Sensitivity cycles 1 to 2 to 3 and back to 1, and any other stored value resets to 1.
        // Each step stores, labels and applies the new level.
        switch (PlayerPrefsManager.GetSensitivity())
        {
            case 1:
                {
                    PlayerPrefsManager.setSensitivity(2);
                    Sensitivityext.text = "High";
                    SetSensitivity(2);
                    break;
                }
            case 2:
                {
                    PlayerPrefsManager.setSensitivity(3);
                    Sensitivityext.text = "Ultra";
                    SetSensitivity(3);
                    break;
                }
            case 3:
                {
                    PlayerPrefsManager.setSensitivity(1);
                    Sensitivityext.text = "Normal";
                    SetSensitivity(1);
                    break;
                }
            default:
                {
                    PlayerPrefsManager.setSensitivity(1);
                    Sensitivityext.text = "Normal";
                    SetSensitivity(1);
                    break;
                }
        }




    }

    public void SetSensitivity(int sen)
    {
        // RCC receives the level number itself, while the input mapper receives 15, 30 or 50 for
        // levels 1, 2 and 3. Any other level updates RCC but leaves sensitiveOm unchanged.
        RCC_Settings.Instance.UIButtonSensitivity = sen;
        switch (sen)
        {
            case 1:
                {
                    VehicleInputMapper.instance.sensitiveOm = 15;
                    break;
                }
            case 2:
                {
                    VehicleInputMapper.instance.sensitiveOm = 30;
                    break;
                }
            case 3:
                    {
                    VehicleInputMapper.instance.sensitiveOm = 50;
                    break;
                }
        }
  
    }




    public void ToggleSound()
    {
        // The stored flag is flipped, SoundManager is told, and the label and the sprite on the
        // label's parent Image are swapped. The Text's parent must carry an Image component.
        if(PlayerPrefsManager.IsSoundOn()) { PlayerPrefsManager.ToggleSound(false); SoundManager.instance.ToggleSoundSettings(false); SoundText.text = "Off"; SoundText.transform.parent.GetComponent<Image>().sprite = SoundOff; }
        else if (!PlayerPrefsManager.IsSoundOn()) { PlayerPrefsManager.ToggleSound(true); SoundManager.instance.ToggleSoundSettings(true); SoundText.text = "On"; SoundText.transform.parent.GetComponent<Image>().sprite = SoundOn; }
        else { Debug.LogError("PROBLEM: Music value unable to access from PLayerPrefs"); }
    }

    public void ToggleMusic()
    {
        // Only the stored flag and the label and sprite change here. Unlike ToggleSound,
        // SoundManager is not called.
        if (PlayerPrefsManager.IsMusicOn()) { PlayerPrefsManager.ToggleMusic(false); musicText.text = "Off"; musicText.transform.parent.GetComponent<Image>().sprite = MusicOff; }
        else if (!PlayerPrefsManager.IsMusicOn()) { PlayerPrefsManager.ToggleMusic(true); musicText.text = "On"; musicText.transform.parent.GetComponent<Image>().sprite = MusicOn; }
        else { Debug.LogError("PROBLEM: Music value unable to access from PLayerPrefs"); }
    }
}
