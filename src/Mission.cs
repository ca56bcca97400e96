/*
 * Holds one mission's configuration and progress values. Other code sets and reads its many hidden
 * fields for timers, damage, distance, speed and destroy counts. On Start, MissionInstantiator
 * copies the check flags and maxDamage from ScriptedRacingMission.MissionValues, so the scripted
 * values decide which checks apply and the inspector cannot override those fields. GameManager
 * reaches each mission through its entry in missionArray. aimOfMission selects the kind of
 * objective from MissionAim.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Mission : MonoBehaviour
{
    /// <summary>
    /// The objective kinds that aimOfMission chooses between.
    /// </summary>
    public enum MissionAim
    {
        destroyCar, driftCar,
        maintainDamage, //Maintan both damages and fuel
        maintainFuel,
        maintainSpeed,
        maintainSpeedForTime,
        maintainSafeDistance,
        destroyTargetsWithinTime,
        destroyMultipleTargetsInTime
    }

    /// <summary>
    /// Start reads MissionValues from this reference, so it must be assigned in the inspector or
    /// the copy below throws.
    /// </summary>
    [Header("ScriptedRacingMission")]
    public ScriptedRacingClass ScriptedRacingMission;
    //Public No Editors
    [HideInInspector]
    public string missionName;
    [HideInInspector]
    public Image damageBar;
    [HideInInspector]
    public string missionObjectiveShort;
    [HideInInspector]
    public string missionObjectiveLong;
    [HideInInspector]
    public Text missionNameText;
    [HideInInspector]
    public Text missionObjectiveShortText;
    [HideInInspector]
    public Text missionObjectiveLongText;

    [HideInInspector]
    public float currentDamage;
    [HideInInspector]
    public float maxDamage;


    public GameManager GM;
    public float timeLimit;
    [HideInInspector]
    public Image timeBar;
    [HideInInspector]
    public Text timeText;

    [HideInInspector]
    public Image fuelBar;

    [HideInInspector]
    public Text distanceText;

    [HideInInspector]
    public Image distanceBar;

    [HideInInspector]
    public Text destroyText;

    [HideInInspector]
    public Image destroyBar;

    [HideInInspector]
    public Text speedText;

    [HideInInspector]
    public Image speedBar;

    [HideInInspector]
    public float currentSpeed;

    [HideInInspector]
    public bool checkDamage;

    [HideInInspector]
    public bool checkTime;

    [HideInInspector]
    public bool checkSpecificFuel;

    /// <summary>
    /// checkFuel is set in the inspector. It and checkJumpHeight are not among the flags copied
    /// from MissionValues.
    /// </summary>
    [Header("Mission Bools")]
    public bool checkFuel;

    [HideInInspector]
    public bool checkDistance;

    [HideInInspector]
    public bool destroyObject;

    [HideInInspector]
    public bool timeDrift;

    [HideInInspector]
    public bool distanceDrift;

    [HideInInspector]
    public bool checkSpeed;

    [HideInInspector]
    public bool checkSpeedOverTime;

    [HideInInspector]
    public bool checkDestroyInTime;

    [HideInInspector]
    public bool checkJumpHeight;

    //Private Messing around values
    [HideInInspector]
    public float originalTimeLimit;
    [HideInInspector]
    public float currentTimeLimit;
    [HideInInspector]
    public float DistanceLimit;
    [HideInInspector]
    public float destroyObjLimit;
    [HideInInspector]
    public float currentDestroyObjNo;
    [HideInInspector]
    public float originalSpeed;
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public float WaitingTime;
    [HideInInspector]
    public float driftAngle;

    [HideInInspector]
    public bool FuelBarCall;
    [HideInInspector]
    public bool ShowCheckpoint;

    [HideInInspector]
    public bool accomplishedMission;
    [HideInInspector]
    public bool failedMission;
    //general Aim variable
    [Header(" ")]
    [Header("Objective")]
    public MissionAim aimOfMission;

    public bool maintainDamageAndTheSecond;

    public float damageInterval = 0;
    [Header("Car To reset to: ")]
    public GameObject carReset;


    // Use this for initialization
    void Start()
    {
        // The copy runs once, on the first enabled frame. Later changes to ScriptedRacingMission
        // are not picked up unless MissionInstantiator runs again.
        MissionInstantiator();
    }

    //When a mission enters
    void MissionInstantiator()
    {


        // Each flag is overwritten from the scripted values, so any value set on these hidden
        // fields before Start is lost.
        checkDamage = ScriptedRacingMission.MissionValues.CheckDamage;
        checkTime = ScriptedRacingMission.MissionValues.CheckTime; 
        checkSpecificFuel = ScriptedRacingMission.MissionValues.CheckSpecificFuel; 
        checkDistance = ScriptedRacingMission.MissionValues.CheckDistance; 
        destroyObject = ScriptedRacingMission.MissionValues.DestroyObject; 
        timeDrift = ScriptedRacingMission.MissionValues.TimeDrift; 
        distanceDrift = ScriptedRacingMission.MissionValues.DistanceDrift; 
        checkSpeed = ScriptedRacingMission.MissionValues.CheckSpeed; 
        checkSpeedOverTime = ScriptedRacingMission.MissionValues.CheckSpeedOverTime; 
        checkDestroyInTime = ScriptedRacingMission.MissionValues.CheckDestroyInTime;

        // maxDamage is the only numeric limit copied here. The time, distance and destroy limits
        // are left as they are.
        maxDamage = ScriptedRacingMission.MissionValues.MaxDamage;
    }
}
