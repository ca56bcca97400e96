using System.Collections.Generic;
using UnityEngine;

public class SettingsManager : Singleton<SettingsManager>
{
    private RCC_Settings RCCSettingsInstance;
    private RCC_Settings RCCSettings
    {
        get
        {
            if(RCCSettingsInstance == null)
            {
                 RCCSettingsInstance = RCC_Settings.Instance;
            }
            return RCCSettingsInstance;
        }
    }

    public Material[] AllMats;

    public Shader OptimizedShader;

    public Shader SemiOptimizedShader;

   List<Shader> OldShaders = new List<Shader>();
    public Terrain TheTerrain;


    public void ChangeController(int index)
    {
        switch (index)
        {
            case 0:
                RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
                break;
            case 1:
                RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
                break;
            case 2:
                RCC.SetMobileController(RCC_Settings.MobileController.SteeringWheel);
                break;
            case 3:
                RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
                break;
            case 4:
                RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
                break;
        }
    }

    public void ChangeSensitivity()
    {
       if(RCC_Settings.Instance.UIButtonSensitivity<7)
       {
           RCC_Settings.Instance.UIButtonSensitivity += 2;
       }
       else
       {
                   RCC_Settings.Instance.UIButtonSensitivity = 1;

       }

         Debug.Log(RCC_Settings.Instance.UIButtonSensitivity+"is the sensitivity");
    }

    public void SetSensitivity(int _int)
    {
        RCC_Settings.Instance.UIButtonSensitivity = _int;
    }

    public void ChangeControls()
    {
        int newControls = PlayerPrefsManager.GetControlsIndex() + 1;
        if (newControls > 2)
        {
            newControls = 0;
        }
        PlayerPrefsManager.SetControlsIndex(newControls);
        ChangeController(newControls);
    }

    public void ChangeGraphics()
    {
        int Index = PlayerPrefsManager.GetGraphics();
        if (Index > 0)
        {
            QualitySettings.DecreaseLevel();
            Index--;
            RenderSettings.fog = false;
        }
        else
        {
            QualitySettings.SetQualityLevel(3);
            Index = 3;
            RenderSettings.fog = true;

        }
        OptimizeShaders();
        OptimizeTerrain();
        CameraManager.Instance.ChangeCameraViewAmount();

    }


    void OptimizeShaders()
    {

    }

    void OptimizeTerrain()
    {
       
    }

    public void ToggleSound()
    {
        if (PlayerPrefsManager.IsSoundOn())
        {
            PlayerPrefsManager.ToggleSound(false);
            SoundManager.instance.ToggleSoundSettings(false);
        }
        else if (!PlayerPrefsManager.IsSoundOn())
        {
            PlayerPrefsManager.ToggleSound(true);
            SoundManager.instance.ToggleSoundSettings(true);

        }

    }

    public void ToggleMusic()
    {
        if (PlayerPrefsManager.IsMusicOn())
        {
            PlayerPrefsManager.ToggleMusic(false);
        }
        else if (!PlayerPrefsManager.IsMusicOn())
        {
            PlayerPrefsManager.ToggleMusic(true);

        }
    }

    private void Start()
    {
        foreach(Material r in AllMats)
        {
            OldShaders.Add(r.shader);
        }
        
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
    }
}
