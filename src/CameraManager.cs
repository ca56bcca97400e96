/*
 * Switches between a main camera and a cutscene camera, changes the RCC_Camera's mode after a
 * delay or for a timed cinematic shot, and sets both cameras' far clipping plane from the quality
 * level. ShowCutscene stores the mission index so that EndCutscene skips that same mission's
 * cutscene. If EndCutscene runs before any ShowCutscene, it uses index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BelveRel;

public class CameraManager : Singleton<CameraManager> {
    public RCC_Camera _rcc_camera;
    public GameObject _mainCamera;
    public GameObject _cutsceneCamera;
    Camera _camMain, _camCutScene;
    int _MissionIndex;

    // Start is called before the first frame update
    void Start()
    {
        _mainCamera.SetActive(true);
        _cutsceneCamera.SetActive(false);
        // The Camera components are cached here, and ClippingPlanes writes to them, so
        // ChangeCameraViewAmount needs Start to have run first.
        _camMain = _mainCamera.GetComponent<Camera>();
        _camCutScene = _cutsceneCamera.GetComponent<Camera>();
        ChangeCameraViewAmount();
    }

    public IEnumerator ChangeCameraCO(float timeForChange, RCC_Camera.CameraMode _cameraMode)
    {
        _mainCamera.SetActive(true);

        // The main camera turns on at once, but the mode switch waits timeForChange seconds.
        yield return new WaitForSeconds(timeForChange);
        _rcc_camera.ChangeCamera(_cameraMode);

    }

    public void ChangeCamera(float timeForChange, RCC_Camera.CameraMode _cameraMode)
    {
        StartCoroutine(ChangeCameraCO(timeForChange, _cameraMode));
    }

    public void SetPlayerCar(GameObject _car)
    {
        RCC.RegisterPlayerVehicle(_car.GetComponent<RCC_CarControllerV3>());
    }

    public void EndCutscene()
    {
        _mainCamera.SetActive(true);
        _cutsceneCamera.SetActive(false);
        GameManager.instance.missionArray[_MissionIndex].GetComponent<Mission>().CutSceneObject.Skip();
    }

    public void ShowCutscene(int _missionIndex)
    {
        _MissionIndex = _missionIndex;
        _mainCamera.SetActive(false);
        _cutsceneCamera.SetActive(true);
        GameManager.instance.missionArray[_MissionIndex].GetComponent<Mission>().CutSceneObject.Play();
    }


    public void ChangeCameraViewAmount()
    {
        // Quality levels 0 to 3 set far planes of 100, 200, 300 and 400 units; level 2, for
        // example, gives 300. Any other level leaves both far planes as they were.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                ClippingPlanes(100);
                break;
            case 1:
                ClippingPlanes(200);
                break;
            case 2:
                ClippingPlanes(300);
                break;
            case 3:
                ClippingPlanes(400);
                break;
            default:
                break;

        }
    }

    void ClippingPlanes (int _value)
    {
        _camMain.farClipPlane = _value;
        _camCutScene.farClipPlane = _value;
    }

    public void CinematicCam(float TimetoChange)
    {
        StartCoroutine(CineCam(TimetoChange));
    }

    IEnumerator CineCam(float  TimetoChange)
    { 
        // The current mode is saved before switching so it can be restored. A call with 3 shows
        // the cinematic view for 3 seconds, then returns to the earlier mode.
        RCC_Camera.CameraMode cmode = _rcc_camera.cameraMode;
        _rcc_camera.ChangeCamera(RCC_Camera.CameraMode.CINEMATIC);
        yield return new WaitForSeconds(TimetoChange);
        _rcc_camera.ChangeCamera(cmode);
    }

}
