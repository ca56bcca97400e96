// Plain stand-in (vehicle physics) for the Realistic Car Controller: holds the values the scripts read and write; a running car moves forward at its speed.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;            // km/h, set by the host ("drive") or by the scripts
    public float engineRPM;
    public float gasInput;
    public bool driftingNow;
    public bool airborneNow;
    public bool repairNow;
    public bool canControl = true;
    public bool engineRunning;
    public Transform COM;

    public void StartEngine()
    {
        engineRunning = true;
    }

    /// <summary>
    /// Moves the car straight ahead at speed turned from km/h into m/s (36 km/h gives 0.2 m per
    /// 0.02 s step), unlike the Realistic Car Controller, which drives through wheel colliders and
    /// measures speed itself.
    /// </summary>
    void FixedUpdate()
    {
        if (!engineRunning || !canControl || speed == 0f)
            return;
        Vector3 step = transform.forward * (speed / 3.6f * Time.fixedDeltaTime);
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
            body.MovePosition(body.position + step);
        else
            transform.position += step;
    }
}

public class RCC_AICarController : MonoBehaviour
{
    public enum AIType { FollowWaypoints, ChaseTarget }
    public AIType _AIType;
    public RCC_AIWaypointsContainer waypointsContainer;
    public Transform targetChase;
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, CINEMATIC }
    public CameraMode cameraMode;

    public void ChangeCamera(CameraMode mode)
    {
        cameraMode = mode;
    }
}

public static class RCC
{
    public static RCC_CarControllerV3 PlayerVehicle;

    public static void RegisterPlayerVehicle(RCC_CarControllerV3 vehicle)
    {
        PlayerVehicle = vehicle;
    }

    public static void SetMobileController(RCC_Settings.MobileController controller)
    {
        RCC_Settings.Instance.mobileController = controller;
    }
}

public class RCC_Settings
{
    public enum ControllerType { Keyboard, Mobile }
    public enum MobileController { TouchScreen, Gyro, SteeringWheel }

    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ??= new RCC_Settings();

    public float UIButtonSensitivity = 1f;
    public ControllerType controllerType;
    public MobileController mobileController;
}
