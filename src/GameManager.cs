/*
 * Runs the game as one state machine. UI buttons pass an int that is cast to a per-screen enum and
 * dispatched through a private switch, and most paths end in ChangeGameState. ChangeGameState
 * records the previous state, sets CurrentState, adjusts Time.timeScale, the vehicles and the
 * camera, then calls FixUpGUI to switch canvases for the new state. Awake seeds first-run
 * PlayerPrefs and builds missionArray from the children of missionParent. Start wires navigation,
 * enters BeginState and starts a once-per-second timer that drives the test-drive countdown.
 * carChanger keeps VehicleSpecsInstance and playerReferance on the active vehicle, and later calls
 * act on whatever they point to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// ButtonManager and the mission scripts reach this object only through this field, so it must
    /// be assigned before any button press or cutscene callback.
    /// </summary>
    public static GameManager instance = null; //static instance to get a reference to the instance.
                                               //This will be called allover in the app, so please dont change it.

     #region Core Systems Variables
     
    public ChangeLanguage languageChanger;

    /// <summary>
    /// ChangeGameState is the only method here that assigns this, so writing it directly would skip
    /// the canvas, time scale and vehicle work that a transition performs.
    /// </summary>
    public GameState CurrentState; //This is the current game state setter and getter
    /// <summary>
    /// This is overwritten at the start of every ChangeGameState call. The Settings and Store Back
    /// buttons use it to return, and several states use it to skip work when resuming. Example:
    /// Begin, then Settings, then Back leaves this at BeginState, so Back re-enters BeginState.
    /// </summary>
    GameState _previousState; //This is the previous game state, the reference to this is used in a few cases.
    /// <summary>
    /// This is set only by the Pause button and survives later transitions such as opening Settings
    /// from the pause menu, which overwrite _previousState. Resume uses it to pick the state to
    /// re-enter.
    /// </summary>
    GameState _pauseBeforeGamestate;

    /// <summary>
    /// Each play mode has its own pause state, so the pause menu can show mode-specific buttons and
    /// Resume can tell which mode to go back to.
    /// </summary>
    public enum GameState
    {
        #region Main Game States

        BeginState,
        GarageState,
        StoreState,
        SettingsState,

        #endregion
        #region Free Roam States

        FreeRoamState,
        PauseFreeRoamState,
        RefuelState,
        DamageState,
        
        #endregion
        #region Test Drive States

        TestDriveState,
        PauseTestDriveState,

        #endregion
        #region Mission States

        MissionState,
        PauseMissionState,
        MissionCompleteState,
        MissionFailState,

        #endregion
    }


    [Header("Begin State")]
    #region BeginState INIT

    [Header("GUI Stats to Display")]
    public string shareURL;
    public string facebookURL;
    public Text[] distanceTravelledText; //Array of Gui Statements to be displayed in Begin State
    public Text[] starsEarnedText; //Array of Gui Statements to be displayed in Begin State
    public Text[] cashEarnedText; //Array of Gui Statements to be displayed in Begin State
    /// <summary>
    /// BSMethod casts a button's int argument to this enum, so member order defines the numbers
    /// wired to the buttons, for example 0 is Play and 3 is Settings. Reordering members changes
    /// what each button does. The same rule holds for every button enum in this class.
    /// </summary>
    public enum BeginStateButtons
    {
        Play,
        Garage,
        Store,
        Settings,
        Share,
        Facebook,
    }
    #endregion

    [Space(10)]
    [Header("Garage State")]
    #region GarageState INIT

    
    public Text carNameText; //Var to display the car Name in the garage state
    public Text GSPriceText; //Var to display the car price in the garage state

    [Space(5)]
    public Image accelerationStatsBar;//Var to display the car acceleration in the garage state
    public Image handlingStatsBar;//Var to display the car handling in the garage state
    public Image topSpeedStatsBar;//Var to display the car top speed in the garage state
    public Image brakesStatsBar;//Var to display the car brake power in the garage state
    public Image mileageStatsBar;//Var to display the car mileage in the garage state
    public Image toughnessStatsBar;//Var to display the car toughness in the garage state

    

    /// <summary>
    /// Members from Modify onward have no case in _GSMethods, so their numbers reach the default
    /// branch and do nothing.
    /// </summary>
    public enum GarageStateButtons
    {
        Play,
        TestDrive,
        TestDrive_OK,
        TestDrive_Back,
        Back,
        NextVehicle,
        PreviousVehicle,
        Store,
        BuyVehicle,

        Modify,
        UnlockEverything,
        Paint,
        Spoilers,
        Wheels,
        Engine,
        ModifyBack,
        BuyModification,
    }
    #endregion
    
    [Header("Garage Mode")]
    #region Garage Mode INIT
    [Space(5)]
    public GameObject selectedVehiclePanel; //When a vehicle is selected
    public GameObject newVehiclePanel; //When a new vehicle is selected, shows the cost to unlock
    public GameObject testDrivePanel; //When a test drive is pressed
    /// <summary>
    /// This is the garage browsing cursor into vehicleArray. It is separate from the saved selected
    /// vehicle, which changes only when the cursor lands on an unlocked vehicle or a vehicle is
    /// bought.
    /// </summary>
    int vehicleIndexNumber;
    #endregion

    [Header("Game Play State")]
    #region GamePlayState INIT
    //The Mini Map
    public GameObject miniMapInstanceCanvas; 

    public Image fuelAmountNeedle; //GUI Fuel Needle

    public GameObject refuelCanvas;//Refuel Canvas
    public GameObject refuelDoneButton; //Refuel Done Button
    public GameObject damagedCarDuringTestDriveCanvas; //WHen the car is completly damaged durign a test drive
    public GameObject testDriveTimesUpPanel; //WHen times is up, panel appears
    
    [Header("Mission Objects")]
    public Text missionName; //Name in the Mission Statement Canvas
    public Text missionObjective; //Shiort Description in the Mission Statement Canvas
    public Text missionCash; //Reward for mission in the Mission Statement Canvas
    public Text missionFailure; //Failure in the Mission Statement Canvas


    //Other things needed
    [HideInInspector]
    public Transform CurrentResetPoint; //Check for current point

    //The Mission Stars
    public MissionStatementStars missionStars;

    public GameObject missionFailureCanvas;
    public GameObject missionCompleteCanvas;
    public GameObject missionInitializeCanvas;
    public GameObject MissionStartSequenceCanvas; //Start Sequence
    public Text ObjectiveTextStart; //Start Sequence Objective Text
    public Text FailureTextEnd; //End Sequence Failure Text
    public GameObject MissionEndSuccessSequenceCanvas; //Success Sequence when the missionPassed
    public GameObject MissionEndFailureSequenceCanvas; //Failure Sqeuence when the mission is failed.
    public GameObject _3StarsCanvas;
    public GameObject _2StarsCanvas;
    public GameObject _1StarsCanvas;

    /// <summary>
    /// FixUpGUI shows this again on every entry to FreeRoamState, and DoubleRewardSuccess hides it
    /// after a claim.
    /// </summary>
    public GameObject MissionDoubleRewardButton;

    [Header("Mission Cutscene Objects")]
    public GameObject CutsceneCanvas;
    public Text missionCSName; //Name in the Mission Cutscene
    public Text missionCSObjective; //Name in the Mission Cutscene

    [Header("In Mission Bars and Text")]
    public GameObject DamageBarBase; //Depends if vehicle damage on or off.
    /// <summary>
    /// calculateTime writes the remaining fraction of timeLimit into this, so while a time limit
    /// runs it shows the countdown rather than damage.
    /// </summary>
    public Image DamageBar; //Damage Bar
    public GameObject TimeLimitTextBase; 
    public Text TimeLimitText; //Time Bar

    public GameObject DistanceBarBase;
    public Image DistanceBar; //Distance Traveled vs Distance Total Bar

    public GameObject ObjectsDestoyedTextBase;
    public Text ObjectsDestoyedText; //Destoryed OBjects vs Total OBjects Text
    public Text ObjectsTotalText; //Destoryed OBjects vs Total OBjects Text

    public GameObject SpeedBarBase;
    public Image SpeedBar; //Speed Bar
    #endregion
    
    [Header("Pause State")]
    #region PauseState INIT

    public GameObject abortButton; //Mission Abort Button
    public GameObject restartButton; //Mission Reset Button
    public GameObject respawnButton; //FreeRoam Button
    public GameObject menuButton; //FreeRoam Button
    public Text PauseHeaderText;
    public string PauseFreeRoamHeaderString;
    public string PauseTestDriveHeaderString;
    public Text PauseFooterText;
    public string PauseFreeRoamFooterString;
    public string PauseTestDriveFooterString;

    public Text TreasurePauseStatsText;
    public Text SpecialPauseStatsText;
    public Text VehiclesUnlockedPauseStatsText;
    public Text MissionsCompletedPauseStatsText;

    #endregion
    
    #region OTHER STATE Events INIT
    
    //GameState Canvases
    [Header("GameState Canvases")]
    public GameObject beginStateCanvas;
    public GameObject garageStateCanvas;
    public GameObject normalGarageStateCanvas;
    public GameObject settingsStateCanvas;
    public GameObject storeStateCanvas;
    public GameObject GamePlayStateCanvas;
    public GameObject MissionStatementCanvas;
    public GameObject pauseStateCanvas;
    public GameObject HUDCanvas;
    #endregion
    
    [Header("Navigation")]    
    #region Navigation INIT
    public RotateTowardsDestination DestinationLookAtObject;
    public TakeRotationFrom ArrowLookAt;
    #endregion
    
    [Header("Vehicle Array")]
    #region Vehicle Array and Scale INIT

    //The Array of Vehicles
    public GameObject[] vehicleArray;
    /// <summary>
    /// Returning to BeginState from a driving state moves every vehicle here, and Start uses this
    /// transform as the first CurrentResetPoint.
    /// </summary>
    public GameObject VehicleStartingPosition;
    #endregion
    [HideInInspector]
    [Header("Mission Array")]
    #region Mission Array INIT
    public GameObject[] missionArray; //Mission array (Has to be gameobjects because of missionparent 
                                    //and also so we can set it inactive or active
    public GameObject missionParent; //The Parent which has all the mission gameblocks
    /// <summary>
    /// This indexes missionArray for every mission button and for DestinationManager. It must stay
    /// within the number of children under missionParent.
    /// </summary>
    [HideInInspector]
    public int currentMission = 0; //Current Game Mission number
    #endregion

    /// <summary>
    /// TestDriveTimeLimit is copied into timeLimit on entering TestDriveState. calculateTime adds
    /// one per tick, so the value is counted in one-second steps.
    /// </summary>
    [Header("Test Drive Stuff")]
    public float TestDriveTimeLimit; //Time Limit for Test drive
    public Image TestDriveTimeLeftFillBar; //The Time Left Fill Bar
    public Text TestDriveTimeLeftText; //The Time Left Text
    /// <summary>
    /// This amount is taken from cash when the damage penalty dialog of a test drive is confirmed.
    /// </summary>
    public int penaltyTestDrive = 300; //Number Penalty if user damages car in test drive

    #region OTher StUFF

    //Reference of the car being used..for convenient getter anywhere
    [Header("Extra Stuff")]
    GameObject playerReferance;

    //Vehicle Specs Instance Script
    public VehicleSpecs VehicleSpecsInstance;
    /// <summary>
    /// This is the delay before the refuel done button appears. ChangeGameState scales it by the
    /// slowed time scale, as traced in the RefuelState case.
    /// </summary>
    public float waitTime;
    /// <summary>
    /// This gates calculateTime. Only entering TestDriveState sets it to true, and FreeRoamState
    /// and the time-over menu button clear it.
    /// </summary>
    public bool hasTimeLimit = false;
    public float timeLimit = 0;
    /// <summary>
    /// This counts elapsed ticks, one per PerSecondUpdate. Because InvokeRepeating runs on scaled
    /// time, it stops while timeScale is 0 and runs five times slower at 0.2.
    /// </summary>
    public float timeSinceStart = 0;
    #endregion
    
     #endregion
    
    //Main Game Manager Script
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
        // Keeping the manager across scene loads means every serialized reference above must also
        // persist, or it will point at destroyed objects after a load.
        DontDestroyOnLoad(this.gameObject);

        //If selected vehicle is not 0, toggle the active state of the current player 
        //And the default will be the 0 index
        //And player prefs set for currneyt players vehicle

        if (!PlayerPrefs.HasKey("Selected_Vehicle"))
        {
            // The presence of Selected_Vehicle marks that the first run has already happened.
            // Writing it here means the defaults in this block run only once per install.
            PlayerPrefs.SetInt("Selected_Vehicle", 0);


            PlayerPrefsManager.UnlockVehicle(0);
            PlayerPrefsManager.ToggleSound(true);
            PlayerPrefsManager.ToggleMusic(true);
            PlayerPrefsManager.SetControlsIndex(0);
            // The vehicle and mission totals are stored from the scene counts at first run only.
            // Later "x / y" stats in GUIStatsUpdater read these stored values.
            PlayerPrefsManager.SetTotalVehicles(vehicleArray.Length);
            Debug.Log(PlayerPrefsManager.GetTotalVehicles() + "Are total VEHS");
            PlayerPrefsManager.SetTotalMissions(missionParent.transform.childCount);



            PlayerPrefsManager.setSensitivity(1);
            // Sensitivity is both stored and applied, so the input mapper starts at the level 1
            // value before the settings screen is ever opened.
            Singleton<SettingsManager>.Instance.SetSensitivity(1);
        }
        


        // The saved vehicle is activated before Start runs. carChanger in BeginState later
        // deactivates all the others.
        vehicleArray[PlayerPrefsManager.GetSelectedVehicle()].SetActive(true);

        //Toggle Active/Inactive states for the missions
        missionArray = new GameObject[missionParent.transform.childCount];

        // Children are copied in hierarchy order, so index i is child i, and currentMission and
        // ToggleAllMissionIcons depend on that order. This is built in Awake so the array exists
        // before any state change walks it.
        for(int i = 0; i < missionParent.transform.childCount; i++)
        {
            missionArray[i] = missionParent.transform.GetChild(i).gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {

        //Set which Checkpoint is in question from the start
        CurrentResetPoint = VehicleStartingPosition.transform;
        

        // These two assignments link the arrow and the destination object to each other. Both
        // references must be set in the inspector or Start throws here.
        ArrowLookAt.RotationSnatcher = DestinationLookAtObject.transform;
        DestinationLookAtObject.ArrowFrom = ArrowLookAt;


        Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.CINEMATIC);

        //Update the GUI on the begin Page
        GUIStatsUpdater();

        //Change State to BeginState as it is a wrapper for multiple actions
        ChangeGameState(GameState.BeginState);

        // This runs after the first ChangeGameState. ChangeController also re-saves the stored
        // index, and an index outside 0 to 2 leaves the controller unchanged.
        Singleton<SettingsManager>.Instance.ChangeController(PlayerPrefsManager.GetControlsIndex());
        // The saved language index is handed to languageChanger at start-up.
        languageChanger.ChangeCurrentLanguage(PlayerPrefsManager.GetCurrentLanguage());
        
        SoundManager.instance.PlayMusic(true);
        
        //Start the per second timer.
        if (!IsInvoking("PerSecondUpdate"))
        {
            //Calls the method PerSecondUpdate as soon as the game starts and
            //thereafter every 1 second
            InvokeRepeating("PerSecondUpdate", 0.0f, 1.00f);
        }
    }
    
   
    
    // Update is called once per frame
    
    void Update()
    {

    }
    //Called every second for time based calculations
    void PerSecondUpdate()
    {
        //Time Limit Calculation
        if (hasTimeLimit)
        {
            // This runs once per second and only while hasTimeLimit is true. With timeScale 0 the
            // repeating invoke does not fire, so a paused test drive does not lose time.
            calculateTime();
        }
    }

    //Freeze the game while the application is paused, and give back the time scale it had
    float _timeScaleBeforePause = 1f;
    /// <summary>
    /// On leaving the app, the current time scale is saved and the game is frozen. On return, that
    /// scale is restored. Example: backgrounding during RefuelState saves 0.2 and restores 0.2, not
    /// 1.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            _timeScaleBeforePause = Time.timeScale;
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = _timeScaleBeforePause;
        }
    }
    //Waiting Car to be Put to Place 
    
    public IEnumerator ResetPlayerPosition(float _waitTime)
    {
        // Velocity is cleared immediately, before the wait. The wait only delays the end of the
        // coroutine.
        playerReferance.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        yield return new WaitForSeconds(_waitTime);
    }

    //Destination Manager Method
    public void DestinationManager()
    {
        Debug.Log("Destination Reached");

        // Reaching a destination acts only in MissionState, where it is forwarded to the current
        // mission. Free roam and test drive arrivals are only logged.
        switch (CurrentState)
        {
            case GameState.FreeRoamState:
                {
                    break;
                }
            case GameState.TestDriveState:
                {
                  
                    break;
                }
            case GameState.MissionState:
                {
                    missionArray[currentMission].GetComponent<Mission>().ObjectiveReachedController();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    //Function to Toggle off/on of Mission Complete Canvas
    public void MissionCompleteGUIManager(int _stars, bool on)
    {
        // With on true, only the canvas for 1, 2 or 3 stars is activated, and other counts show
        // nothing. Canvases already on are not hidden, so callers pass false first to clear all
        // three.
        if (on)
        {
            if (_stars == 3)
            {
                _3StarsCanvas.SetActive(true);
            }
            else if (_stars == 2)
            {
                _2StarsCanvas.SetActive(true);
            }
            else if (_stars == 1)
            {
                _1StarsCanvas.SetActive(true);
            }
        }
        else
        {
            _1StarsCanvas.SetActive(false);
            _2StarsCanvas.SetActive(false);
            _3StarsCanvas.SetActive(false);
        }
        
    }

    //Accessed every single time
    public void GUIStatsUpdater()
    {
        //Change Based on currently established values in playerpref
        foreach (Text txt in starsEarnedText)
        {
            // Each Text in the three arrays receives the same stored value, so any number of
            // labels can mirror one stat.
            txt.text = PlayerPrefsManager.GetStars().ToString();

        }
        foreach (Text txt in distanceTravelledText)
        {
            txt.text = PlayerPrefsManager.GetDistanceTravelled().ToString();

        }
        foreach (Text txt in cashEarnedText)
        {
            txt.text = PlayerPrefsManager.GetCash().ToString();
        }

        // The pause stats are shown as stored count over stored total, for example "3 / 10".
        TreasurePauseStatsText.text = PlayerPrefsManager.GetHitTreasureCount() + " / " + PlayerPrefsManager.GetTotalTreasure();
        SpecialPauseStatsText.text = PlayerPrefsManager.GetHitSPTreasureCount() + " / " + PlayerPrefsManager.GetTotalSPTreasure();
        VehiclesUnlockedPauseStatsText.text = PlayerPrefsManager.GetUnlockedVehiclesCount() + " / " + PlayerPrefsManager.GetTotalVehicles();
        MissionsCompletedPauseStatsText.text = PlayerPrefsManager.GetCompletedMissionCount() + " / " + PlayerPrefsManager.GetTotalMissions();
    }
    //The Refill All Of this stuff
    public void FullFuelSuccess()
    {
        // The tank is filled before leaving RefuelState, and the refuel canvas is then hidden
        // explicitly.
        VehicleSpecsInstance.FillTank();
        ChangeGameState(GameState.FreeRoamState);
        refuelCanvas.SetActive(false);
    }
    public void FullRepairSuccess()
    {
        // The car is repaired, then the game returns to free roam. Reaching FreeRoamState from
        // RefuelState or DamageState skips InitiateVehicleForPlay.
        VehicleSpecsInstance.RepairCar();
        ChangeGameState(GameState.FreeRoamState);
    }

    public void BonusTimeSuccess()
    {
        // This grants extra time by lowering elapsed time. Example: timeLimit 300 and
        // timeSinceStart 300 become 120, leaving 180 seconds, and calculateTime stops showing the
        // time-up panel until 300 is reached again.
        timeSinceStart = timeSinceStart - 180;
        testDriveTimesUpPanel.SetActive(false);
        Time.timeScale = 1;

    }
    public void DoubleRewardSuccess()
    {
        // The button is hidden so the reward cannot be claimed again until FixUpGUI shows it on
        // the next FreeRoamState entry.
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");
        GUIStatsUpdater();
        MissionDoubleRewardButton.SetActive(false);
    }
    public void StoreFreeCoinsSuccess()
    {
        // The amount credited comes from AdsManager.RewardedCoins, then the stat labels are
        // refreshed.
        PlayerPrefsManager.ChangeCash(Singleton<AdsManager>.Instance.RewardedCoins);
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");
        GUIStatsUpdater();
    }
    

    public void ResetPlayer()
    {//A Respawning Method Which puts the Player Back onto the Checkpoint/AND A ground Gameobject
        // Free roam and test drive use the vehicle's own free-roam reset. Missions reset to
        // CurrentResetPoint. Any other state does nothing.
        if (CurrentState == GameState.FreeRoamState || CurrentState == GameState.TestDriveState)
        {
            VehicleSpecsInstance.ResetVehicleFreeRoam();
        }
        else if (CurrentState == GameState.MissionState)
        {
            VehicleSpecsInstance.ResetCarAt(CurrentResetPoint);
        }
    }

    //to play mission complete and fail audio
    public void PlayMissionCompleteAudio(bool Success)
    {
        // Success plays the winning sound and failure plays the losing sound, both through
        // SoundManager.
        if (Success)
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.WinningSound);
        }
        else
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.LosingSound);
        }
    }
    //MainFunction To Change States
     public void ChangeGameState(GameState givenState)
    {
        //Set Previous Game State before Going on with the Game State Implementations
        _previousState = CurrentState;


        // _previousState has already been recorded above, even for a value that reaches the
        // default case. Requesting the current state again sets _previousState equal to
        // CurrentState.
        switch (givenState)
        {
            #region MainState Implementations

            case GameState.BeginState:
                {
                    //Change to Begin state for any State
                    CurrentState = GameState.BeginState;
                    // Leaving any driving state for the menu moves every vehicle, active or not,
                    // to the start position. Menu-only states and the mission complete and fail
                    // states reach the default branch and leave positions unchanged.
                    switch (_previousState)
                    {
                        //Reset Cars to their positions for different scenarios
                        case GameState.FreeRoamState:
                        case GameState.PauseFreeRoamState:
                        case GameState.RefuelState:
                        case GameState.DamageState:
                        case GameState.PauseTestDriveState:
                        case GameState.MissionState:
                        case GameState.PauseMissionState:
                            {
                                foreach (GameObject veh in vehicleArray)
                                {
                                    veh.transform.position = VehicleStartingPosition.transform.position;
                                    veh.transform.rotation = VehicleStartingPosition.transform.rotation;
                                }
                                // ZeroVelocity runs before carChanger below, so it acts on the
                                // vehicle that was being driven. After a test drive that can be a
                                // different car from the saved selection that carChanger then
                                // activates.
                                VehicleSpecsInstance.ZeroVelocity();
                                break;
                            }
                        case GameState.TestDriveState:
                            {
                                foreach (GameObject veh in vehicleArray)
                                {
                                    veh.transform.position = VehicleStartingPosition.transform.position;
                                    veh.transform.rotation = VehicleStartingPosition.transform.rotation;
                                }
                                VehicleSpecsInstance.ZeroVelocity();
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                    //Actions
                    carChanger(PlayerPrefsManager.GetSelectedVehicle());
                    // After the vehicle swap, the camera returns to cinematic mode and the begin
                    // canvases and stats are refreshed for the saved vehicle.
                    Singleton<CameraManager>.Instance.ChangeCamera(0.02f, RCC_Camera.CameraMode.CINEMATIC);
                    FixUpGUI(CurrentState);
                    GUIStatsUpdater();
                    
                    break;
                }
            case GameState.GarageState:
                {
                    // The garage cursor restarts at the saved selection.
                    // InitiateVehicleForPlay(false) acts on the current VehicleSpecsInstance
                    // before carChanger switches it.
                    vehicleIndexNumber = PlayerPrefsManager.GetSelectedVehicle();
                    VehicleSpecsInstance.InitiateVehicleForPlay(false);
                    carChanger(vehicleIndexNumber);
                    CurrentState = GameState.GarageState;
                    FixUpGUI(GameState.GarageState);


                    break;
                }
            case GameState.StoreState:
                {
                    CurrentState = GameState.StoreState;
                    FixUpGUI(GameState.StoreState);
                    
                    break;
                }
            case GameState.SettingsState:
                {
                    CurrentState = GameState.SettingsState;
                    FixUpGUI(GameState.SettingsState);
                    
                    break;
                }
            case GameState.FreeRoamState:
                {
                    CurrentState = GameState.FreeRoamState;

                    // The vehicle is initialised for play only when arriving from the menu or
                    // garage. Resuming from pause or returning from refuel or damage keeps its
                    // current fuel and damage.
                    switch (_previousState)
                    {
                        case GameState.BeginState:
                        case GameState.GarageState:
                            {
                                VehicleSpecsInstance.InitiateVehicleForPlay(true);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                    
                    //Actions
                    Time.timeScale = 1;
                    // This ends any test-drive countdown. timeSinceStart is left as is, and
                    // TestDriveState resets it on a fresh start.
                    hasTimeLimit = false;
                    //Fix UI
                    FixUpGUI(GameState.FreeRoamState);
                    // Mission icons are shown only in free roam. MissionState and TestDriveState
                    // hide them again.
                    ToggleAllMissionIcons(true);


                    Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.TPS);
                    break;
                }
            #endregion
            #region Pause FreeRoam State Implementations

            case GameState.PauseFreeRoamState:
                {
                    //Actions
                    CurrentState = GameState.PauseFreeRoamState;
                    FixUpGUI(GameState.PauseFreeRoamState);
                    PauseHeaderText.text = PauseFreeRoamHeaderString;
                    PauseFooterText.text = PauseFreeRoamFooterString;
                    Time.timeScale = 0f;

                    break;
                }
            #endregion
            #region Refuel State Implementations

            case GameState.RefuelState:
                {

                    // New random texts are chosen each time the refuel screen opens.
                    Singleton<RandomTextChooser>.Instance.ChangeTexts();

                    //Actions
                    CurrentState = GameState.RefuelState;
                    FixUpGUI(GameState.RefuelState);

                    // The game keeps running in slow motion behind the refuel canvas rather than
                    // pausing.
                    Time.timeScale = 0.2f;

                    // This must be set before the Invoke, because showButton reads it when the
                    // delay ends.
                    currentButton = ButtonToShow.RefuelButton;

                    // Invoke delays count scaled time, so multiplying by 0.2 keeps the real delay
                    // equal to waitTime. Example: waitTime 5 gives Invoke(1), and one scaled
                    // second at 0.2 lasts five real seconds.
                    Invoke("showButton", waitTime * Time.timeScale);

                    break;
                }
            #endregion
            #region Damage State Implementations

            case GameState.DamageState:
                {

                    Singleton<RandomTextChooser>.Instance.ChangeTexts();

                    CurrentState = GameState.DamageState;

                    Time.timeScale = 0.2f;

                    FixUpGUI(GameState.DamageState);
                    // The car is repaired as soon as the damage screen opens. The DamageDoneButton
                    // case in showButton does nothing, so no button is revealed after the wait.
                    VehicleSpecsInstance.RepairCar();

                    currentButton = ButtonToShow.DamageDoneButton;

                    Invoke("showButton", waitTime * Time.timeScale);

                    break;
                }
            #endregion
            #region Mission State Implementations

            case GameState.MissionState:
                {
                    CurrentState = GameState.MissionState;
                    Time.timeScale = 1f;


                    //Actions
                    FixUpGUI(GameState.MissionState);
                    // Repair is skipped when resuming from PauseMissionState, so damage taken
                    // before the pause carries over.
                    if (_previousState != GameState.PauseMissionState)
                    {
                        VehicleSpecsInstance.RepairCar();
                    }
                    // All mission icons are deactivated, including the current mission's
                    // GameObject in missionArray.
                    ToggleAllMissionIcons(false);

                    break;
                }
            case GameState.PauseMissionState:
                {
                    //Actions
                    CurrentState = GameState.PauseMissionState;
                    FixUpGUI(GameState.PauseMissionState);
                    Time.timeScale = 0;

                    break;
                }
            case GameState.MissionCompleteState:
                {
                    //Actions
                    CurrentState = GameState.MissionCompleteState;
                 
                    FixUpGUI(GameState.MissionCompleteState);
                    // Mission complete and mission fail both run the world at 0.2 speed behind
                    // their result canvases.
                    Time.timeScale = 0.2f;
                    break;
                }
            case GameState.MissionFailState:
                {
                    //Actions
                    CurrentState = GameState.MissionFailState;
               
                    Time.timeScale = 0.2f;
                    FixUpGUI(GameState.MissionFailState);
                    break;
                }
            #endregion
            #region Test Drive Implementations

            case GameState.TestDriveState:
                {
                    //Actions
                    CurrentState = GameState.TestDriveState;

                    // The countdown starts from TestDriveTimeLimit. Neither this case nor
                    // PauseTestDriveState's resume sets Time.timeScale, so leaving pause relies on
                    // the Resume button setting it to 1.
                    hasTimeLimit = true;
                    timeLimit = TestDriveTimeLimit;
                    FixUpGUI(GameState.TestDriveState);
                    VehicleSpecsInstance.InitiateVehicleForPlay(true);
                    ToggleAllMissionIcons(false);

                    // Elapsed time is cleared only on a fresh test drive. Resuming from its pause
                    // state keeps the seconds already used.
                    if (_previousState != GameState.PauseTestDriveState)
                    {
                        timeSinceStart = 0;
                    }
                    Singleton<CameraManager>.Instance.ChangeCamera(0.1f, RCC_Camera.CameraMode.TPS);

                    break;
                }
            case GameState.PauseTestDriveState:
                {
                    //Actions
                    CurrentState = GameState.PauseTestDriveState;
                    FixUpGUI(GameState.PauseTestDriveState);
                    // With timeScale 0, the per-second timer stops firing, so the test-drive clock
                    // halts while paused.
                    Time.timeScale = 0;

                    PauseHeaderText.text = PauseTestDriveHeaderString;
                    PauseFooterText.text = PauseTestDriveFooterString;

                    break;
                }
            #endregion
            #region Error Implementation

            default:
                {
                    // Only an enum value with no case above reaches this branch. CurrentState is
                    // left unchanged, but _previousState was already overwritten.
                    Debug.LogError("PROBLEM IN CHANGEGAMESTATE, Got to an unreachable state");
                    break;
                }
                #endregion
        }
        Debug.Log("Going from " + _previousState + " to " + CurrentState);
    }


    //UI Managing for different cases
    private void FixUpGUI(GameState curState)
    {
        // Each case sets the main canvases explicitly, so most of the screen does not depend on
        // the previous state. Objects a case does not touch, such as ArrowLookAt, the pause menu
        // buttons or the in-mission bar bases, keep whatever state they last had.
        switch (curState)
        {
            case GameState.BeginState:
                {
                    beginStateCanvas.SetActive(true);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);

                    ArrowLookAt.gameObject.SetActive(false);

                    break;
                }
            case GameState.GarageState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(true);
                    normalGarageStateCanvas.SetActive(true);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(true);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);

                    break;
                }
            case GameState.StoreState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(true);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);
                    break;
                }
            case GameState.SettingsState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(true);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);
                    break;
                }
            case GameState.FreeRoamState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    // In free roam, the mission initialise canvas is shown while the mission
                    // statement canvas stays hidden.
                    missionInitializeCanvas.SetActive(true);
                    refuelCanvas.SetActive(false);


                    ArrowLookAt.gameObject.SetActive(false);

                    DamageBarBase.SetActive(false);
                    TimeLimitTextBase.SetActive(false);
                    // The double reward button is reactivated on every free roam entry, after
                    // DoubleRewardSuccess may have hidden it.
                    MissionDoubleRewardButton.SetActive(true);
                    break;
                }
            case GameState.PauseFreeRoamState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(true);
                    miniMapInstanceCanvas.SetActive(false);
                    // Mission objects stay active under the free roam pause menu, unlike the test
                    // drive pause, which hides them.
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    // The free roam pause offers respawn and menu. The test drive and mission
                    // pauses swap these for abort, and the mission pause also adds restart.
                    respawnButton.SetActive(true);
                    menuButton.SetActive(true);
                    abortButton.SetActive(false);
                    restartButton.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);

                    break;
                }
            case GameState.TestDriveState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(true);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);

                    // Test drives enable the damage bar and time text bases. calculateTime fills
                    // both with the countdown.
                    DamageBarBase.SetActive(true);
                    TimeLimitTextBase.SetActive(true);
                    break;
                }
            case GameState.PauseTestDriveState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(true);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    respawnButton.SetActive(false);
                    menuButton.SetActive(false);
                    restartButton.SetActive(false);
                    abortButton.SetActive(true);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);
                    break;
                }
            case GameState.MissionState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    refuelCanvas.SetActive(false);

                    break;
                }
            case GameState.PauseMissionState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(true);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);
                    refuelCanvas.SetActive(false);

                    respawnButton.SetActive(false);
                    menuButton.SetActive(false);
                    abortButton.SetActive(true);
                    restartButton.SetActive(true);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    break;
                }
            case GameState.RefuelState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    // The gameplay canvas stays on under the refuel canvas, so the HUD remains
                    // visible in slow motion.
                    GamePlayStateCanvas.SetActive(true);
                    refuelCanvas.SetActive(true);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    break;
                }
            case GameState.DamageState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    MissionStatementCanvas.SetActive(false);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(false);
                    missionParent.SetActive(false);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);
                    refuelCanvas.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    break;
                }
            case GameState.MissionCompleteState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    // The mission statement canvas is shown together with the complete canvas. The
                    // star canvases are set separately through MissionCompleteGUIManager.
                    MissionStatementCanvas.SetActive(true);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelCanvas.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);

                    missionFailureCanvas.SetActive(false);
                    missionCompleteCanvas.SetActive(true);
                    missionInitializeCanvas.SetActive(false);
                    break;
                }
            case GameState.MissionFailState:
                {
                    beginStateCanvas.SetActive(false);

                    garageStateCanvas.SetActive(false);
                    normalGarageStateCanvas.SetActive(false);
                    settingsStateCanvas.SetActive(false);
                    storeStateCanvas.SetActive(false);
                    GamePlayStateCanvas.SetActive(true);
                    MissionStatementCanvas.SetActive(true);
                    pauseStateCanvas.SetActive(false);
                    miniMapInstanceCanvas.SetActive(true);
                    missionParent.SetActive(true);

                    testDrivePanel.SetActive(false);
                    refuelDoneButton.SetActive(false);
                    testDriveTimesUpPanel.SetActive(false);

                    newVehiclePanel.SetActive(false);
                    selectedVehiclePanel.SetActive(false);
                    // Each time FixUpGUI handles MissionFailState it also calls AdsManager's INT.
                    Singleton<AdsManager>.Instance.INT();
                    refuelCanvas.SetActive(false);

                    missionFailureCanvas.SetActive(true);
                    missionCompleteCanvas.SetActive(false);
                    missionInitializeCanvas.SetActive(false);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }



    /// <summary>
    /// This tells showButton which control to reveal once the delayed Invoke fires.
    /// </summary>
    private enum ButtonToShow
    {
        DamageDoneButton,
        RefuelButton
    }

    public enum GamePlayStateButtons
    {
        Pause,
        RefuelDone,
        FillTankRefuel,
        DamageRepairDone,
        DamageRepairFull,
        TestDriveVehicleDamagePenaltyOK,
        AcceptMission,
        RejectMission,
        TestDriveTimeOverMenu,
        TestDriveMoreTime,
        MissionRestartCompleted,
        MissionExitCompleted,
        MissionRestartFailed,
        MissionExitFailed,
        MissionPlayFromCS,
        DoubleRewardMission,
        ResetCarPosition,
    }

    public enum PauseStateButtons
    {
        Resume,
        Restart,
        Abort,
        Menu,
        LanguageChanger,
        ControlTypeChanger,
        GraphicsQualityChanger,
        SoundToggle,
        MusicToggle,
        SettingsMenu,
        Respawn,
    }

    public enum SettingsStateButtons
    {
        Back,
        Controls,
        Metrics,
        Graphics,
        Sensitivity,
        Language,
        Sounds,
        Music,
    }

    public enum StoreStateButtons
    {
        Back,
        UnlockEverything,
        RewardVideoCoins,
        _UnlockVehicles,
        _RemoveDamage,
        _RemoveFuelConsumption,
        _5000Coins,
        _10000Coins,
        _15000Coins,
    }

    /// <summary>
    /// This is written by the RefuelState and DamageState cases just before their Invoke.
    /// </summary>
    private ButtonToShow currentButton;

    //Shows the done button after the refuel/repair wait
    private void showButton()
    {
        // Only the refuel case has an effect, revealing the done button. The damage case and the
        // default leave the UI unchanged.
        switch (currentButton)
        {
            case ButtonToShow.DamageDoneButton:
                {
                    break;
                }
            case ButtonToShow.RefuelButton:
                {
                    refuelDoneButton.SetActive(true);
                    break;
                }
            default: { break; }
        }
    }

    
    //Time manipulation function
    void calculateTime()
    {

        // Each tick adds one second and redraws the remaining time. Example: timeLimit 120 after
        // 30 ticks shows 90 seconds through FloatTime.FloatToTime and sets the bar to 90 / 120 =
        // 0.75. The remaining value goes negative after the limit while ticks continue.
        timeSinceStart++;
        TimeLimitText.text = FloatTime.FloatToTime(timeLimit - timeSinceStart, "#0:00");
        DamageBar.fillAmount = (timeLimit - timeSinceStart) / timeLimit;


        //If the time limit is reached
        if (timeSinceStart >= timeLimit)
        {
            // Only a running test drive reacts to the limit, and because the check repeats every
            // tick the panel is reactivated each second while the limit is passed. Missions and
            // paused states ignore the limit here.
            switch (CurrentState)
            {
                case GameState.PauseMissionState:
                    {
                        break;
                    }
                case GameState.MissionState:
                    {
                        break;
                    }
                case GameState.PauseTestDriveState:
                    {
                        break;
                    }
                case GameState.TestDriveState:
                    {
                        testDriveTimesUpPanel.SetActive(true);
                        break;
                    }
                default: { break; }
            }

        }


        Debug.Log("Time Since start" + timeSinceStart);
    }

    //Vehice Related system
    void carChanger(int carNo)
    {
        // carSwapper activates the car and refreshes the garage stat bars. Camera, playerReferance
        // and VehicleSpecsInstance are then pointed at the same car so later resets, respawns and
        // spec calls act on it.
        carSwapper(carNo);

        //through camera manager

        Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray[carNo]);

        //Change the Script Instance
        playerReferance = vehicleArray[carNo];
        VehicleSpecsInstance = vehicleArray[carNo].GetComponent<VehicleSpecs>();

    }

    
    //Internal Function for Scene Manager
    void carSwapper(int carNo)
    {

        // Every other vehicle is deactivated before the chosen one is activated. An index outside
        // vehicleArray throws here.
        foreach (GameObject gObj in vehicleArray)
        {
            if (vehicleArray[carNo] != gObj)
            {
                gObj.SetActive(false);
            }
        }
        vehicleArray[carNo].SetActive(true);

        // UpdateCarSpecs also reassigns VehicleSpecsInstance, so a locked vehicle previewed
        // through carSwapper alone still becomes the spec target.
        UpdateCarSpecs(carNo);
    }

    
    //Function to Check if Vehicle is Unlocked
    bool CheckIfVehicleIsUnlocked()
    {
        // This has a side effect: an unlocked vehicle becomes the saved selection as soon as the
        // cursor reaches it. A locked one only opens the new vehicle panel and leaves the selected
        // panel as it was.
        if (PlayerPrefsManager.IsVehicleUnlocked(vehicleIndexNumber))
        {
            PlayerPrefsManager.SelectVehicle(vehicleIndexNumber);
            newVehiclePanel.SetActive(false);
            selectedVehiclePanel.SetActive(true);
            return true;
        }
        else if (!PlayerPrefsManager.IsVehicleUnlocked(vehicleIndexNumber))
        {
            newVehiclePanel.SetActive(true);
            return false;
        }
        else
        {
            Debug.LogError("PROBLEM : PLAYERPREFS ISNT DETECTING UNLOCKED VEH");
            return false;
        }


        
    }
    //Updating the Fill Bars in the GUI of vehiclespecs
    public void UpdateCarSpecs(int carNo)
    {
        // The six stat values feed Image.fillAmount, which Unity clamps to the range 0 to 1.
        // Example: acceleration 0.6 fills 60% of its bar, and 1.5 shows full. A bar not set to the
        // Filled type logs an error and is left unchanged.
        VehicleSpecsInstance = vehicleArray[carNo].GetComponent<VehicleSpecs>();

        if (VehicleSpecsInstance)
        {
            if (accelerationStatsBar.type != Image.Type.Filled) { Debug.LogError(accelerationStatsBar.name + " Is Not set to filled Image"); }
            else { accelerationStatsBar.fillAmount = VehicleSpecsInstance.acceleration; }

            if (topSpeedStatsBar.type != Image.Type.Filled) { Debug.LogError(topSpeedStatsBar.name + " Is Not set to filled Image"); }
            else { topSpeedStatsBar.fillAmount = VehicleSpecsInstance.topSpeed; }

            if (handlingStatsBar.type != Image.Type.Filled) { Debug.LogError(handlingStatsBar.name + " Is Not set to filled Image"); }
            else { handlingStatsBar.fillAmount = VehicleSpecsInstance.handling; }

            if (brakesStatsBar.type != Image.Type.Filled) { Debug.LogError(brakesStatsBar.name + " Is Not set to filled Image"); }
            else { brakesStatsBar.fillAmount = VehicleSpecsInstance.brakes; }

            if (mileageStatsBar.type != Image.Type.Filled) { Debug.LogError(mileageStatsBar.name + " Is Not set to filled Image"); }
            else { mileageStatsBar.fillAmount = VehicleSpecsInstance.mileage; }

            if (toughnessStatsBar.type != Image.Type.Filled) { Debug.LogError(toughnessStatsBar.name + " Is Not set to filled Image"); }
            else { toughnessStatsBar.fillAmount = VehicleSpecsInstance.toughness; }

            // Price and name are taken from the same component, so a locked preview shows its own
            // cost.
            GSPriceText.text = "" + VehicleSpecsInstance.carPrice;
            carNameText.text = VehicleSpecsInstance.carName;
        }
        else { Debug.LogError("PROBLEM: no VehicleSpecs Script Attached."); }
    }

    //Function to Toggle All Mission icons Active/Inactive
    void ToggleAllMissionIcons(bool on)
    {
        // Every GameObject in missionArray is switched together. There is no per-mission choice.
        if (on)
        {
            foreach (GameObject mission in missionArray)
            {
                mission.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject mission in missionArray)
            {
                Debug.Log("should Get caleed now");
                mission.SetActive(false);
            }

        }
    }

    //Function to start up all the missions again
    void allMissionsOn()
    {
        // Every mission in missionArray is reactivated.
        foreach (GameObject t in missionArray)
        {
            t.SetActive(true);
        }
    }

    void RespawnCar()
    {
        // The player is moved to the transform returned by ResetPoints, then the coroutine clears
        // its velocity. The Respawn button calls this before returning to free roam.
        playerReferance.transform.position = Singleton<ResetPoints>.Instance.ResetCarTransform().position;
        playerReferance.transform.rotation = Singleton<ResetPoints>.Instance.ResetCarTransform().rotation;

        StartCoroutine(ResetPlayerPosition(2));
    }



    #region BUtton Methods
    private void _BSMethods(BeginStateButtons currentButton)
    {
        // Values outside the enum fall to the default case and do nothing.
        switch (currentButton)
        {
            case BeginStateButtons.Play:
                {
                    ChangeGameState(GameState.FreeRoamState);

                    break;
                }

            case BeginStateButtons.Garage:
                {
                    ChangeGameState(GameState.GarageState);
                    break;
                }

            case BeginStateButtons.Store:
                {
                    ChangeGameState(GameState.StoreState);
                    break;
                }

            case BeginStateButtons.Settings:
                {
                    ChangeGameState(GameState.SettingsState);
                    break;
                }
            case BeginStateButtons.Share:
                {
                    // The share target comes from shareURL set in the inspector.
                    Application.OpenURL(shareURL); 
                    break;
                }
            case BeginStateButtons.Facebook:
                {
                    Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.drivinggame");
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// The public entry takes an int so it can be wired to a button with a numeric argument. It
    /// plays the click sound, then casts without a range check, so an unknown number reaches the
    /// default case silently.
    /// </summary>
    [EnumAction(typeof(BeginStateButtons))]
    public void BSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _BSMethods((BeginStateButtons)argument);
    }

    private void _GSMethods(GarageStateButtons currentButton)
    {
        //When play Button Pressed
        switch (currentButton)
        {
            case GarageStateButtons.Play:
                {
                    // Play always drives the saved selection, not the garage cursor, so browsing
                    // to a locked car and pressing Play still starts the saved car.
                    carChanger(PlayerPrefsManager.GetSelectedVehicle());
                    ChangeGameState(GameState.FreeRoamState);
                    break;
                }
            case GarageStateButtons.TestDrive:
                {
                    testDrivePanel.SetActive(true);
                    break;
                }
            case GarageStateButtons.TestDrive_OK:
                {
                    // A test drive costs a fixed 500 cash. Example: with 600 cash it proceeds and
                    // leaves 100, while with 499 the store opens instead.
                    if (PlayerPrefsManager.GetCash() >= 500)
                    {
                        PlayerPrefsManager.ChangeCash(-500);

                        ChangeGameState(GameState.TestDriveState);

                        // The cursor's car is swapped in after the state change, so the test drive
                        // uses the car being browsed, which may be locked.
                        carChanger(vehicleIndexNumber);
                    }
                    else
                    {
                        ChangeGameState(GameState.StoreState);

                    }
                    break;
                }
            case GarageStateButtons.TestDrive_Back:
                {
                    testDrivePanel.SetActive(false);
                    break;
                }
            case GarageStateButtons.Back:
                {
                    ChangeGameState(GameState.BeginState);
                    break;
                }
            case GarageStateButtons.NextVehicle:
                {
                    // The index wraps forward. Example: with 5 vehicles, index 4 goes to 0.
                    if (vehicleIndexNumber + 1 < vehicleArray.Length)
                    {
                        vehicleIndexNumber++;
                    }
                    else vehicleIndexNumber = 0;
                    if (CheckIfVehicleIsUnlocked())
                    {

                        carChanger(vehicleIndexNumber);
                    }
                    else
                    {
                        // A locked car is only shown and given to the camera. playerReferance
                        // keeps pointing at the last unlocked car chosen through carChanger.
                        carSwapper(vehicleIndexNumber);
                        Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray[vehicleIndexNumber]);
                    }
                    
                    // This targets the cursor's car, so BuyVehicle below reads the price of the
                    // car on screen.
                    VehicleSpecsInstance = vehicleArray[vehicleIndexNumber].GetComponent<VehicleSpecs>();
                    
                    break;
                }
            case GarageStateButtons.PreviousVehicle:
                {
                    // The index wraps backward. Example: with 5 vehicles, index 0 goes to 4.
                    if (vehicleIndexNumber > 0 && vehicleIndexNumber < vehicleArray.Length)
                    {
                        vehicleIndexNumber--;
                    }
                    else vehicleIndexNumber = vehicleArray.Length - 1;

                    if (CheckIfVehicleIsUnlocked())
                    {

                        carChanger(vehicleIndexNumber);
                    }
                    else
                    {
                        carSwapper(vehicleIndexNumber);
                        Singleton<CameraManager>.Instance.SetPlayerCar(vehicleArray[vehicleIndexNumber]);
                    }

                    VehicleSpecsInstance = vehicleArray[vehicleIndexNumber].GetComponent<VehicleSpecs>();
                    break;
                }
            case GarageStateButtons.Store:
                {
                    ChangeGameState(GameState.StoreState);
                    break;
                }

            case GarageStateButtons.BuyVehicle:
                {
                    // The price is taken from the car on screen. After a purchase the car is
                    // unlocked, paid for, saved as selected and swapped in. FixUpGUI is called
                    // directly, so CurrentState and _previousState do not change.
                    if (PlayerPrefsManager.GetCash() >= VehicleSpecsInstance.carPrice)
                    {
                        PlayerPrefsManager.UnlockVehicle(vehicleIndexNumber);
                        PlayerPrefsManager.ChangeCash(-VehicleSpecsInstance.carPrice);
                        PlayerPrefsManager.SelectVehicle(vehicleIndexNumber);
                        GUIStatsUpdater();
                        carChanger(vehicleIndexNumber);
                        FixUpGUI(GameState.GarageState);
                    }
                    else
                    {
                        ChangeGameState(GameState.StoreState);
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    [EnumAction(typeof(GarageStateButtons))]
    public void GSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _GSMethods((GarageStateButtons)argument);
    }
    
    private void _SSMethods(SettingsStateButtons currentButton)
    {
        switch (currentButton)
        {
            case SettingsStateButtons.Back:
                {
                    // Back re-enters whatever state opened settings. Example: opening settings
                    // from the free roam pause menu and pressing Back returns to
                    // PauseFreeRoamState.
                    ChangeGameState(_previousState);
                    break;
                }


            case SettingsStateButtons.Controls:
                {
                    //Function
                    Singleton<SettingsManager>.Instance.ChangeControls();
                    break;
                }


            // The Metrics and Language buttons have empty cases.
            case SettingsStateButtons.Metrics:
                {
                    break;
                }


            case SettingsStateButtons.Graphics:
                {
                    Singleton<SettingsManager>.Instance.ChangeGraphics();
                    break;
                }


            case SettingsStateButtons.Sensitivity:
                {
                    Singleton<SettingsManager>.Instance.ChangeSensitivity();
                    break;
                }



            case SettingsStateButtons.Language:
                {
                    break;
                }

            case SettingsStateButtons.Sounds:
                {
                    Singleton<SettingsManager>.Instance.ToggleSound();
                    break;
                }

            case SettingsStateButtons.Music:
                {
                    Singleton<SettingsManager>.Instance.ToggleMusic();
                    break;
                }

            default:
                {
                    break;
                }

        }
    }

    [EnumAction(typeof(SettingsStateButtons))]
    public void SSMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _SSMethods((SettingsStateButtons)argument);
    }

    private void _storeStateMethods(StoreStateButtons currentButton)
    {
        switch (currentButton)
        {
            case StoreStateButtons.Back:
                {
                    // Back returns only to the menu or the garage. If the store was reached any
                    // other way, Back does nothing.
                    switch (_previousState)
                    {
                        case GameState.BeginState:
                            {
                                ChangeGameState(GameState.BeginState);
                                break;
                            }
                        case GameState.GarageState:
                            {
                                ChangeGameState(GameState.GarageState);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }


                    break;
                }


            // UnlockEverything and _UnlockVehicles both call UnlockAllVehicles.
            case StoreStateButtons.UnlockEverything:
                {
                    PlayerPrefsManager.UnlockAllVehicles();
                    GUIStatsUpdater();
                    break;
                }
            case StoreStateButtons.RewardVideoCoins:
                {
                    // The rewarded ad is requested for 1000 coins, and the labels are refreshed at
                    // once.
                    Singleton<AdsManager>.Instance.RewardedAd(1000, AdsManager.RewardType.Coins);
                    GUIStatsUpdater();
                    break;
                }
            case StoreStateButtons._UnlockVehicles:
                {
                    PlayerPrefsManager.UnlockAllVehicles();
                    GUIStatsUpdater();
                    break;
                }

            case StoreStateButtons._RemoveDamage:
                {
                    PlayerPrefsManager.SetDamageRemovedStatus(true);
                    GUIStatsUpdater();
                    break;


                }
            case StoreStateButtons._RemoveFuelConsumption:
                {
                    PlayerPrefsManager.SetFuelRemovedStatus(true);
                    GUIStatsUpdater();
                    break;
                }
            case StoreStateButtons._5000Coins:
                {
                    // The coin packs add their amount straight to the stored cash, then refresh
                    // the labels.
                    PlayerPrefsManager.ChangeCash(5000);
                    GUIStatsUpdater();
                    break;
                }
            case StoreStateButtons._10000Coins:
                {
                    PlayerPrefsManager.ChangeCash(10000);
                    GUIStatsUpdater();
                    break;
                }
            case StoreStateButtons._15000Coins:
                {
                    PlayerPrefsManager.ChangeCash(15000);
                    GUIStatsUpdater();
                    break;
                }
            default:
                {
                    break;
                }

        }
    }

    [EnumAction(typeof(StoreStateButtons))]
    public void StoreStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _storeStateMethods((StoreStateButtons)argument);
    }

    private void _gamePlayStateMethods(GamePlayStateButtons currentButton)
    {
        switch (currentButton)
        {
            case GamePlayStateButtons.Pause:
                {
                    // Stats are refreshed before the pause menu appears. _pauseBeforeGamestate is
                    // written after the state change so Resume can return to the mode that was
                    // running. A press outside the three driving states only logs an error, and
                    // INT is still called.
                    GUIStatsUpdater();
                    if (CurrentState == GameState.FreeRoamState)
                    {

                        ChangeGameState(GameState.PauseFreeRoamState);
                        _pauseBeforeGamestate = GameState.FreeRoamState;
                    }
                    else if (CurrentState == GameState.MissionState)
                    {
                        ChangeGameState(GameState.PauseMissionState);
                        _pauseBeforeGamestate = GameState.MissionState;
                    }
                    else if (CurrentState == GameState.TestDriveState)
                    {
                        ChangeGameState(GameState.PauseTestDriveState);
                        _pauseBeforeGamestate = GameState.TestDriveState;
                    }
                    else
                    {
                        Debug.LogError("PROBLEM: Not in the Correct gameState");
                    }
                    Singleton<AdsManager>.Instance.INT();
                    break;
                }

            case GamePlayStateButtons.RefuelDone:
                {
                    // Finishing a refuel without the ad adds half a tank, then returns to free
                    // roam.
                    VehicleSpecsInstance.HalfFillFuel();
                    ChangeGameState(GameState.FreeRoamState);
                    refuelCanvas.SetActive(false);

                    break;
                }

            case GamePlayStateButtons.DamageRepairDone:
                {
                    ChangeGameState(GameState.FreeRoamState);
                    break;
                }
            case GamePlayStateButtons.DamageRepairFull:
                {
                    // The repair, fuel and extra-time buttons only request a rewarded ad. The
                    // effect is applied in FullRepairSuccess, FullFuelSuccess or BonusTimeSuccess.
                    Singleton<AdsManager>.Instance.RewardedAd(0, AdsManager.RewardType.Repair);
                    break;
                }
            case GamePlayStateButtons.FillTankRefuel:
                {

                    Singleton<AdsManager>.Instance.RewardedAd(0, AdsManager.RewardType.Fuel);
                    break;
                }
            case GamePlayStateButtons.AcceptMission:
                {
                    // Accepting or rejecting hides the statement and restores normal speed after
                    // the mission method runs.
                    MissionStatementCanvas.SetActive(false);
                    missionArray[currentMission].GetComponent<Mission>().StartMission();
                    Time.timeScale = 1;
                    break;
                }
            case GamePlayStateButtons.RejectMission:
                {
                    MissionStatementCanvas.SetActive(false);
                    missionArray[currentMission].GetComponent<Mission>().RejectMission();
                    Time.timeScale = 1;
                    break;
                }
            case GamePlayStateButtons.TestDriveVehicleDamagePenaltyOK:
                {
                    // The penalty is taken before returning to the menu.
                    PlayerPrefsManager.ChangeCash(-penaltyTestDrive);
                    damagedCarDuringTestDriveCanvas.SetActive(false);
                    ChangeGameState(GameState.BeginState);
                    break;
                }

            case GamePlayStateButtons.TestDriveMoreTime:
                {
                    Singleton<AdsManager>.Instance.RewardedAd(0, AdsManager.RewardType.Time);                    
                    break;
                }

            case GamePlayStateButtons.TestDriveTimeOverMenu:
                {
                    // Remember to always have the normal time scale before progressing to menu or something like it from
                    // a slowed down state.
                    ChangeGameState(GameState.BeginState);

                    // The countdown is cleared after the state change, so a later FreeRoamState or
                    // TestDriveState starts without leftover elapsed time.
                    hasTimeLimit = false;
                    timeSinceStart = 0;
                    break;
                }

            case GamePlayStateButtons.MissionExitCompleted:
                {
                    missionArray[currentMission].GetComponent<Mission>().EndMission();
                    break;
                }

            case GamePlayStateButtons.MissionExitFailed:
                {
                    missionArray[currentMission].GetComponent<Mission>().EndMission();
                    break;
                }
            case GamePlayStateButtons.MissionRestartCompleted:
                {
                    missionArray[currentMission].GetComponent<Mission>().RestartMission();
                    break;
                }
            case GamePlayStateButtons.MissionRestartFailed:
                {
                    missionArray[currentMission].GetComponent<Mission>().RestartMission();
                    break;
                }
            case GamePlayStateButtons.MissionPlayFromCS:
                {
                    missionArray[currentMission].GetComponent<Mission>().StartMissionFromCS();
                    break;
                }

            case GamePlayStateButtons.DoubleRewardMission:
                {
                    // The ad is requested at twice the current mission's CashEarned.
                    // DoubleRewardSuccess then hides the button.
                    Singleton<AdsManager>.Instance.RewardedAd(missionArray[currentMission].GetComponent<Mission>().CashEarned * 2, AdsManager.RewardType.Coins);
                    break;
                }
            case GamePlayStateButtons.ResetCarPosition:
                {
                    ResetPlayer();
                    break;
                }

            default:
                {
                    break;
                }
        }
    }

    [EnumAction(typeof(GamePlayStateButtons))]
    public void GamePlayStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _gamePlayStateMethods((GamePlayStateButtons)argument);
    }


    private void _pauseStateMethods(PauseStateButtons currentButton)
    {
        switch (currentButton)
        {
            case PauseStateButtons.Resume:
                {

                    // Resume re-enters the mode saved on pause, then forces normal speed.
                    // TestDriveState's own case never sets Time.timeScale, so a paused test drive
                    // depends on this line to unfreeze.
                    ChangeGameState(_pauseBeforeGamestate);
                    
                    Time.timeScale = 1;
                    break;
                }

            case PauseStateButtons.Restart:
                {
                    // The current mission restarts before MissionState is re-entered, so its
                    // _previousState check sees PauseMissionState and skips the repair.
                    missionArray[currentMission].GetComponent<Mission>().RestartMission();
                    ChangeGameState(GameState.MissionState);
                    
                    Time.timeScale = 1;
                    break;
                }

            case PauseStateButtons.Abort:
                {
                    // Abort from a test drive returns to the menu. From a mission pause it ends
                    // the current mission instead.
                    if (CurrentState == GameState.PauseTestDriveState)
                    {
                        ChangeGameState(GameState.BeginState);
                    }
                    else
                    {
                        missionArray[currentMission].GetComponent<Mission>().EndMission();
                    }
                    
                    Time.timeScale = 1;
                    break;
                }

            case PauseStateButtons.Menu:
                {
                    ChangeGameState(GameState.BeginState);
                    
                    Time.timeScale = 1;
                    break;
                }

            case PauseStateButtons.LanguageChanger:
                {
                    break;
                }

                
            case PauseStateButtons.ControlTypeChanger:
                {
                    // The pause menu's settings buttons call the same SettingsManager methods as
                    // the settings screen.
                    Singleton<SettingsManager>.Instance.ChangeControls();

                    break;
                }


            case PauseStateButtons.GraphicsQualityChanger:
                {
                    Singleton<SettingsManager>.Instance.ChangeGraphics();
                    break;
                }
            case PauseStateButtons.SoundToggle:
                {
                    Singleton<SettingsManager>.Instance.ToggleSound();
                    break;
                }
            case PauseStateButtons.MusicToggle:
                {
                    Singleton<SettingsManager>.Instance.ToggleMusic();
                    break;
                }

            case PauseStateButtons.SettingsMenu:
                {
                    // Settings opened here records the pause state as _previousState, so its Back
                    // button returns to this pause menu.
                    ChangeGameState(GameState.SettingsState);
                    break;
                }
            case PauseStateButtons.Respawn:
                {
                    // The car is moved before free roam resumes. Coming from a pause state skips
                    // InitiateVehicleForPlay.
                    RespawnCar();
                    ChangeGameState(GameState.FreeRoamState);
                    Time.timeScale = 1;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    [EnumAction(typeof(PauseStateButtons))]
    public void PauseStateMethod(int argument)
    {
        SoundManager.instance.PlayButtonClickAudio();
        _pauseStateMethods((PauseStateButtons)argument);
    }
    #endregion
}
