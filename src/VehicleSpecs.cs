/*
 * Per-car data and control: normalized stat ratings, price, fuel and paint, plus methods that
 * start, freeze, reset, repair and repaint the car. InitiateVehicleForPlay(true) fetches the
 * controller and rigidbody, starts the engine one second later and derives the damage threshold.
 * It also begins a sampler, run every second, that adds travelled distance and, outside missions
 * and unless fuel is switched off, burns fuel. When the tank is empty in free roam, the game
 * switches to the refuel state. Passing false stops the sampler. In both cases the controller is
 * registered as the player vehicle.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Manager Function to provide info on the Cars
/// </summary>
public class VehicleSpecs : MonoBehaviour {
    #region StatSet

    [Range(0f, 1f)]
    public float topSpeed;
    [Range(0f, 1f)]
    public float acceleration;
    [Range(0f, 1f)]
    public float handling;
    [Range(0f, 1f)]
    public float brakes;

    #endregion
    #region CarStat

    public string carName = "Not Named";
    /// <summary>
    /// Divisor in the fuel burn, so a higher value burns fuel more slowly.
    /// </summary>
    [Range(0f, 1f)]
    public float mileage = 0.5f;
    [Range(0f, 1f)]
    public float toughness = 0.5f;
    public int carPrice = 100;
    [HideInInspector]
    public int damageThreshold;
    [HideInInspector]
    public int damageReducerCount;
    #endregion

    //Car Controller Specifying
    [HideInInspector]
    public RCC_CarControllerV3 vehicleController;

    private Rigidbody m_rigidbody;
    
    //Fuel Helper Parameters
    public float fuelFullAmount = 1;
    /// <summary>
    /// Kept in the same units as fuelFullAmount, so the default of 0.5 against a full amount of 1
    /// is half a tank.
    /// </summary>
    public float currentFuelAmount = .5f;
    
    //Calculate time distance
    private float samplingTime = 1;

    public static bool ISBEINGCALLED;

    public Material materials;
    public bool HasPaintOverride;

    private float rotationAngle;

    /// <summary>
    /// Also called directly by InitiateVehicleForPlay(true), so the controller and rigidbody
    /// references exist even if that runs before Unity's own Start.
    /// </summary>
    void Start() {
        vehicleController = gameObject.GetComponent<RCC_CarControllerV3>();
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
    }

    void StartEngine() {
        vehicleController.StartEngine();
        
        Debug.Log("Just got Called Shold Start Engine" + vehicleController.gameObject);
        
        // Clears any other pending StartEngine invokes, so the engine starts once per activation.
        CancelInvoke("StartEngine");
    }

    public void InitiateVehicleForPlay(bool on) {
        if (on) {
            Start();

            Invoke("StartEngine", 1);
            

            // Truncates toughness times 10; for example, 0.5 gives 5 and 0.27 gives 2.
            damageThreshold = (int)(toughness * 10);
            // Prevents repeated activation from stacking a second sampler on the same object.
            if (!IsInvoking(nameof(timeDistCalc))) {
                InvokeRepeating(nameof(timeDistCalc), 0f, samplingTime);
            }
            else {
                Debug.Log("Is already Invoking on "+gameObject.name);
            }
            
            // Reverses the kinematic lock that ZeroVelocity sets.
            vehicleController.GetComponent<Rigidbody>().isKinematic = false;
        }
        else {
            CancelInvoke(nameof(timeDistCalc));
            // Refetches the controller, so the registration below has a reference even if Start
            // has not run.
            vehicleController = GetComponent<RCC_CarControllerV3>();
        }
        
        RCC.RegisterPlayerVehicle( vehicleController );
        
        
        
        
    }

    void timeDistCalc() {
        // Inactive cars record no distance or fuel for this sample.
        if (!gameObject.activeInHierarchy) {
            
            return;
        }
        // Speed times the 1-second sample divided by 3600; for example, speed 72 adds 72 / 3600 =
        // 0.02. Abs counts reversing too.
        PlayerPrefsManager.ChangeDistanceTravelled(((Mathf.Abs(vehicleController.speed) * samplingTime) / 3600 ));


        if (GameManager.instance.CurrentState != GameManager.GameState.MissionState) {
            if (!PlayerPrefsManager.GetFuelRemovedStatus())
                fuelCalculations();
        }
        
    }

    private void fuelCalculations() {
        // mileage must be above zero. For example, speed 90 (or -90 reversing) with mileage 0.5 uses
        // 90 / 1800 = 0.05 per sample.
        currentFuelAmount -= (Mathf.Abs(vehicleController.speed) / ((mileage)*3600));
        // The needle shows the fraction of a full tank.
        GameManager.instance.fuelAmountNeedle.fillAmount = GetFuelAmount();
        // Only free roam switches to refuelling; in other non-mission states, fuel keeps draining
        // below zero.
        if (currentFuelAmount <= 0) {
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState) {
                GameManager.instance.ChangeGameState(GameManager.GameState.RefuelState);
            }
        }
    }

    //Gets Remaining fuel to display on UI
    public float GetFuelAmount() {
        // For example, 0.25 left of a full amount of 1 gives 0.25. fuelFullAmount must not be
        // zero.
        return currentFuelAmount / fuelFullAmount;
    }

    public void HalfFillFuel() {
        currentFuelAmount = fuelFullAmount / 2;
    }
    public void FillTank() {
        currentFuelAmount = fuelFullAmount;

    }

    /// <summary>
    /// Instantly Stop Car
    /// </summary>
    public void ZeroVelocity() {
        // Clears motion and makes the body kinematic so physics stops moving it. Zeroing gasInput
        // and speed keeps the controller from reapplying drive. ReadyCarForMotion or
        // InitiateVehicleForPlay(true) undoes the lock.
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
        m_rigidbody.isKinematic = true;
        vehicleController.gasInput = 0;
        vehicleController.speed = 0;
    }
    /// <summary>
    /// Make car have Kinematic fault to false
    /// </summary>
    public void ReadyCarForMotion()
    {
        m_rigidbody.isKinematic = false;
    }

    public void RepairCar() {
        // Resets damage in the impact manager and flags the controller to repair itself.
        ImpactHitsManager.Instance.RepairCar();
        vehicleController.repairNow = true;
    }

    /// <summary>
    /// Stops the car after the wait and shows the stars earned
    /// </summary>
    public IEnumerator MissionCompleteCar(float _waitTime, int _stars) {
        // Must be run with StartCoroutine. It waits, then freezes the car and shows the
        // mission-complete screen with the star count.
        yield return new WaitForSeconds(_waitTime);
        ZeroVelocity();
        GameManager.instance.MissionCompleteGUIManager(_stars, true);
    }

    public float GetSpeed() {
        return vehicleController.speed;
    }

    public Transform GetCOM() {
        return vehicleController.COM;
    }
    
    /// <summary>
    /// Sets Car orientation and position to the given parameter
    /// </summary>
    public void ResetCarAt(Transform _position) {
        // The order is to freeze the car (kinematic), place it at the target, clear velocities,
        // then turn physics back on.
        ZeroVelocity();
        transform.rotation = _position.rotation;
        transform.position = _position.position;
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
        ReadyCarForMotion();

    }

    public void ResetVehicleFreeRoam() {
        // Does nothing while DriftManager reports that the controller is drifting.
        if (DriftManager.Instance.IsDrifingFromController) {
            return;
        }
        // Keeps only the yaw so the car sits upright, lifts it 0.78 units and clears its motion.
        Vector3 cachedEuler = transform.localEulerAngles;
        m_rigidbody.MoveRotation(Quaternion.Euler(0f, cachedEuler.y, 0f));
        m_rigidbody.MovePosition(m_rigidbody.position + Vector3.up *.78f);
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Tints the car with given Color ( only Tints of base color )
    /// </summary>
    public void ChangePaintColor(Color _Diffcolor) {
            
        // Despite the names, v receives saturation and s receives value. The candy tint therefore
        // lowers hue by 0.16 and brightness by 0.42 and keeps saturation; for example, hue 0.5 and
        // value 1 become hue 0.34 and value 0.58.
        Color.RGBToHSV(_Diffcolor, out var h, out var v, out var s); 

        var candyColor = Color.HSVToRGB(h - .16f, v, s -.42f);

        materials.SetColor("_CandyColor",candyColor);        
        materials.SetColor("_Color", _Diffcolor);
        
    }

    public void ChangeColorsMultiple(Color _Diffcolor, Color _CandyColor) {
        
        // Sets both shader colours directly, with no derived tint.
        materials.SetColor("_CandyColor",_CandyColor);        
        materials.SetColor("_Color", _Diffcolor);
    }
}
