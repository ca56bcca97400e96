/*
 * Runs one mission from trigger to reward. Entering the trigger in free roam shows the mission
 * statement and slows time. StartMission then resets counters, places the player, spawns the
 * environment, AI car and destination, and sets up the HUD; after a cutscene or a delay,
 * BeginMission starts repeating samplers for time, distance and speed. Hits arrive through
 * DamageController and EnemyHitsController, and goal arrival through ObjectiveReachedController.
 * Every check runs only while CurrentMissionState is DuringMission, so CompleteMission's switch to
 * MissionWaitToEnd blocks further outcomes until the delayed conclusion.
 */
using System;
using UnityEngine;

public partial class Mission : MonoBehaviour
{
    public MissionState CurrentMissionState;

    [Header("GUI Displayed Stats")]
    public string MissionName;

    /// <summary>
    /// Awake overwrites MissionIndex with the sibling index and loads StarsEarned from saved prefs,
    /// so Inspector values for both are replaced.
    /// </summary>
    public int CashEarned, MissionIndex, StarsEarned;
    [TextArea]
    public string ObjectiveText;        // GUI Element
    [TextArea]
    public string FailureCriteriaText;          // GUI Element



    [Header("Environment and Destinations")]
    public bool ActivateMissionEnvironment;
    public GameObject MissionEnvironment;
    public Transform MissionEnviInstTransform;
    /// <summary>
    /// Passed to ActivateEnvironment as its freeRoamEnv argument: it hides FreeRoamEnvironment for
    /// the mission and shows it again on end or restart.
    /// </summary>
    public bool DeactivateFreeRoam;
    public GameObject FreeRoamEnvironment;

    /// <summary>
    /// The start position places the player and serves as the reset point during play; the end
    /// position receives the player on failure and on EndMission.
    /// </summary>
    public Transform MissionStartingPosition, MissionEndPosition;

    /// <summary>
    /// Assigned in OnTriggerEnter from the entering collider's VehicleSpecs parent, so it must be
    /// set before StartMission uses it.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// Both are overwritten in SetFinalDestination with GameManager's ArrowLookAt and
    /// DestinationLookAtObject.
    /// </summary>
    public TakeRotationFrom ArrowGameObject;
    public RotateTowardsDestination RotatingTransform;



    [Header("Determines Failure")]
    public bool isFailureTime;

    /// <summary>
    /// Seconds, compared with _timeSinceStart, which adds Time.deltaTime on each sampler call.
    /// </summary>
    public float failureTime;

    public bool isFailureDamage;

    /// <summary>
    /// Number of counted hits that fails the mission; it is also the divisor for the damage bar.
    /// </summary>
    public int failureDamage;

    public bool isFailureDistance;

    /// <summary>
    /// Failure triggers when the rounded distance to the destination goes above this value.
    /// </summary>
    public float failureDistance;

    public bool isFailureDestruction;

    public int failureDestructionCount;

    public bool isFailureSpeed;

    /// <summary>
    /// Failure triggers when the highest rounded speed seen goes above this value.
    /// </summary>
    public int failureSpeed;

    [Header("Determines Sucess")]
    public SuccessType CurrentMissionSuccessType;



    [Header("AI CARS")]
    public bool InstantiateAICars;
    public bool WillAIChasePlayer;
    public bool IsDestinationControlledAI;

    /// <summary>
    /// A static destination is spawned from DestinationGameObject. Otherwise the destination is the
    /// spawned AI car, when chase AI with DistanceToObject or destination-controlled AI is
    /// configured.
    /// </summary>
    public bool IsDestinationStatic;

    public RCC_AIWaypointsContainer WaypointsContainer;

    public GameObject AiCarGameObject;
    public Transform AIcarInstPoint;

    /// <summary>
    /// Recomputed in Awake from CurrentMissionSuccessType: it is true only for ReachPoint,
    /// StayPoint and StayPointCheckpoint.
    /// </summary>
    public bool isSuccessReachPoint;

    public GameObject DestinationGameObject;
    public Transform DestinationInstTransform;

    /// <summary>
    /// successDestinationStayTime feeds FinalDestination.stayTime and the StayPoint bar;
    /// successDistance and successTimeStayed are the thresholds for the distance and time samplers.
    /// </summary>
    public float successDestinationStayTime, successDistance, successTimeStayed;

    public int successDestructionCount, successSpeed;

    [Header("Stars Gained")]
    [Tooltip("Element 0, stands for No Stars, 1 for 1 star, 2 for 2 and 3. Can be incresed but I dont recommend it")]
    public int[] StarsAwardingNumbers = new int[3];

    [Tooltip("Distance & Damage are Descending, The rest Are Ascending Order")]
    public StarsBasedOn StarsAreEarnedBy;
    
    [Header("Cutscene")]
    public bool IsCutsceneAvailable;
    public CinemaDirector.Cutscene CutSceneObject;
    [TextArea]
    public string CutsceneTextString;

    private int _oldSceneIndex;

    #region Backend Stuff

    // Internal varaibles
    private GameObject _destGameObject;
    /// <summary>
    /// Spawned mission environment instance, destroyed by ActivateEnvironment(false).
    /// </summary>
    private GameObject _missionEnvi;

    /// <summary>
    /// Counts only damage hits received while isFailureDamage is set and the mission is running;
    /// the DamageControl star rating reads it.
    /// </summary>
    private int _vehicleHitsCount;

    /// <summary>
    /// Last sampled distance in whole units, rounded by CalculateDistance.
    /// </summary>
    private int _distanceToObject;

    /// <summary>
    /// Highest rounded speed seen this run; it only rises until ResetAllValues clears it.
    /// </summary>
    private int _highSpeed;

    private int _enemiesDestroyed;

    /// <summary>
    /// Seconds from the start sequence to BeginMission.
    /// </summary>
    private float delayTimeStart = 8f;
    /// <summary>
    /// Seconds the success and failure end sequences stay on screen before their conclusion runs.
    /// </summary>
    private float delayTimeEndS = 6f;
    private float delayTimeEndF = 6f;

    private float _timeSinceStart;

    /// <summary>
    /// Repeat interval, in seconds, for the time, distance and speed samplers started in
    /// BeginMission.
    /// </summary>
    private float _refreshSamplingTime = 0.01f;

    #endregion

    #region Mission Controling

    public void RejectMission()
    {
        
    }

    public void StartMission()
    {
        // Cancelling earlier invokes and zeroing counters first keeps samplers or delayed
        // conclusions from a previous run out of this one.
        ResetAllValues();
        // Until BeginMission runs, every counter and sampler ignores input.
        CurrentMissionState = MissionState.MissionWaitToStart;
        ChangePlayerPosition(MissionStartingPosition);
        ActivateEnvironment(true, DeactivateFreeRoam);
        // Switching to MissionState is what makes ImpactHitsManager route hits to this mission
        // instead of to free-roam damage.
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionState);
        // Must come after Player and the environment are set, because chase AI targets Player and
        // the destination cases read the spawned object.
        SetFinalDestination(true);
        InitiateBarsAndHUD(true);
        ChangeStartingMissionText();
        Player.GetComponent<VehicleSpecs>().ZeroVelocity();
        if (IsCutsceneAvailable)
        {
            PlayCutscene();
        }
        else
        {
            GameManager.instance.MissionStartSequenceCanvas.SetActive(true);
            // Called by name, so renaming BeginMission silently breaks this call and the one in
            // StartMissionFromCS.
            Invoke("BeginMission", delayTimeStart);
        }
        Singleton<CustomAnalytics>.Instance.OnMissionStart(MissionIndex);
    }

    private void PlayCutscene()
    {
        Singleton<CameraManager>.Instance.ShowCutscene(MissionIndex);
        GameManager.instance.HUDCanvas.SetActive(false);
        GameManager.instance.missionCSName.text = MissionName;
        GameManager.instance.missionCSObjective.text = CutsceneTextString;
        GameManager.instance.CutsceneCanvas.SetActive(true);

    }

    /// <summary>
    /// Continues the cutscene path: once the cutscene ends, it does what the else branch of
    /// StartMission does.
    /// </summary>
    public void StartMissionFromCS()
    {
        Singleton<CameraManager>.Instance.EndCutscene();
        GameManager.instance.CutsceneCanvas.SetActive(false);
        GameManager.instance.HUDCanvas.SetActive(true);
        GameManager.instance.MissionStartSequenceCanvas.SetActive(true);
        Invoke("BeginMission", delayTimeStart);
    }

    private void BeginMission()
    {
        CurrentMissionState = MissionState.DuringMission;
        Player.GetComponent<VehicleSpecs>().ReadyCarForMotion();
        Debug.Log("Mission Just Started " + gameObject);
        GameManager.instance.MissionStartSequenceCanvas.SetActive(false);
        // Resets during play return the player to the mission start.
        GameManager.instance.CurrentResetPoint = MissionStartingPosition;
        // Releases the AI car, which was held kinematic during setup.
        StartAICarsMotion();
        // Each sampler runs only if it feeds a failure check or the success type; a TimeStayed
        // mission with no failure flags starts only CalculateTime.
        if (isFailureTime||CurrentMissionSuccessType==SuccessType.TimeStayed)
        {
            InvokeRepeating("CalculateTime",0f,_refreshSamplingTime);
        }
        if (isFailureDistance || CurrentMissionSuccessType == SuccessType.DistanceToObject)
        {
            InvokeRepeating("CalculateDistance", 0f, _refreshSamplingTime);
        }
        if (isFailureSpeed || CurrentMissionSuccessType == SuccessType.Speed)
        {
            InvokeRepeating("CalculateSpeed", 0f, _refreshSamplingTime);
        }

    }

    public void CompleteMission(bool completed)
    {
        // Leaving DuringMission makes every sampler and hit handler ignore later calls, so only
        // the first outcome counts.
        CurrentMissionState = MissionState.MissionWaitToEnd;
      
        GameManager.instance.PlayMissionCompleteAudio(completed);
        if (completed)
        {
            GameManager.instance.MissionEndSuccessSequenceCanvas.SetActive(true);
            // Stars are computed before the GUI shows them and before analytics reports them.
            RewardStars();
            GameManager.instance.MissionCompleteGUIManager(StarsEarned, true);
            Invoke("ConcludeMissionSuccess", delayTimeEndS);
        }
        else
        {
            GameManager.instance.MissionEndFailureSequenceCanvas.SetActive(true);
            // On failure StarsEarned is not recomputed, so analytics and the mission info get the
            // value loaded from prefs or left from an earlier run.
            Invoke("ConcludeMissionFailure", delayTimeEndF);
        }
  
        Singleton<CustomAnalytics>.Instance.OnMissionEnd(MissionIndex,completed,StarsEarned);
        // This also sets GameManager.currentMission to this mission's index.
        UpdateMissionInfo();
    }

    private void ConcludeMissionSuccess()
    {
        CurrentMissionState = MissionState.MissionSuccess;
        GameManager.instance.MissionEndSuccessSequenceCanvas.SetActive(false);
        // Cash, completion and stars are saved only here, after the success sequence delay;
        // EndMission or a restart during that delay cancels this call.
        PlayerPrefsManager.ChangeCash(CashEarned);

        PlayerPrefsManager.MissionComplete(MissionIndex);
        PlayerPrefsManager.AwardStarsForLevel(MissionIndex, StarsEarned);
        Debug.Log("Mission " + MissionIndex + PlayerPrefsManager.IsMissionCompleted(MissionIndex) +
            " IS COMPLETE");
        Debug.Log("Mission " + MissionIndex + " Is Completed, you earned " + CashEarned + "Total Cash is " +
            PlayerPrefsManager.GetCash());
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionCompleteState);
        GameManager.instance.MissionCompleteGUIManager(StarsEarned, false);
        CancelInvoke("ConcludeMissionSuccess");
    }

    private void ConcludeMissionFailure()
    {
        CurrentMissionState = MissionState.MissionFailed;
        GameManager.instance.MissionEndFailureSequenceCanvas.SetActive(false);
        // Moves the player out of the mission area before the fail state is shown.
        Player.transform.position = MissionEndPosition.position;
        GameManager.instance.ChangeGameState(GameManager.GameState.MissionFailState);
        CancelInvoke("ConcludeMissionFailure");
    }

    public void EndMission()
    {
        // Stops the samplers and any pending BeginMission or conclusion call.
        CancelInvoke();
        GameManager.instance.ChangeGameState(GameManager.GameState.FreeRoamState);
        ActivateEnvironment(false, DeactivateFreeRoam);
        SetFinalDestination(false);
        InitiateBarsAndHUD(false);
        ChangePlayerPosition(MissionEndPosition);
    }

    /// <summary>
    /// Tears down like EndMission but leaves the player in place, restores normal time scale and
    /// then runs StartMission, which moves the player to the start.
    /// </summary>
    public void RestartMission()
    {
        gameObject.SetActive(false);
        GameManager.instance.ChangeGameState(GameManager.GameState.FreeRoamState);
        ActivateEnvironment(false, DeactivateFreeRoam);
        SetFinalDestination(false);
        InitiateBarsAndHUD(false);
        ResetAllValues();
        // Undoes the 0.2 time scale set when the trigger was entered.
        Time.timeScale = 1f;
        StartMission();
    }


    #endregion

    #region Methods

    /// <summary>
    /// Each case scans all thresholds and keeps the last index that passes. For Time, thresholds
    /// {0, 30, 60} with 45 seconds left pass 0 and 30 but fail 60, which gives 1 star. If no
    /// threshold passes, StarsEarned keeps its earlier value.
    /// </summary>
    void RewardStars()
    {
        switch (StarsAreEarnedBy)
        {
            case StarsBasedOn.Time:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (RemainingTime() > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
                break;
            // Lower is better here: thresholds {100, 50, 20} with a distance of 30 pass 100 and
            // 50, which gives index 1.
            case StarsBasedOn.Distance:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_distanceToObject < StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
                break;
            case StarsBasedOn.EnemiesDestroyed:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_enemiesDestroyed > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
                break;
            case StarsBasedOn.HighSpeed:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_highSpeed > StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
                break;
            // Lower is better here too: a threshold passes when the counted hits are fewer than
            // it.
            case StarsBasedOn.DamageControl:
                for (int i = 0; i < StarsAwardingNumbers.Length; i++)
                {
                    if (_vehicleHitsCount < StarsAwardingNumbers[i])
                    {
                        StarsEarned = i;
                    }
                }
                break;
            default:
                break;
        }
        PlayerPrefsManager.AwardStarsForLevel(MissionIndex, StarsEarned);

    }

    private void ChangePlayerPosition(Transform _transform)
    {
        Player.transform.position = _transform.position;
        Player.transform.rotation = _transform.rotation;
    }



    /// <summary>
    /// The on argument chooses setup or teardown; freeRoamEnv decides whether FreeRoamEnvironment
    /// is toggled, always opposite to on.
    /// </summary>
    private void ActivateEnvironment(bool on, bool freeRoamEnv)
    {
        if (on)
        {
            if (freeRoamEnv)
            {
                FreeRoamEnvironment.SetActive(false);
            }
            if (ActivateMissionEnvironment)
            {
                _missionEnvi = Instantiate(MissionEnvironment, MissionEnviInstTransform.position,
                    MissionEnviInstTransform.rotation);
            }
        }


        else
        {
            if (freeRoamEnv)
            {
                Debug.Log("GOT HERE  Free roam activ");
                FreeRoamEnvironment.SetActive(true);
            }
            if (ActivateMissionEnvironment)
            {
                Destroy(_missionEnvi);
            }
        }

    }

    /// <summary>
    /// RestartMission calls this before StartMission calls it again.
    /// </summary>
    private void ResetAllValues()
    {
        CancelInvoke();
        _vehicleHitsCount = 0;
        _enemiesDestroyed = 0;
        _distanceToObject = 0;
        _timeSinceStart = 0;
        _highSpeed = 0;
    }

    private GameObject _aicarGameObject;

    /// <summary>
    /// Spawns the AI car and, for waypoint or chase AI, sets its controller type, waypoints and
    /// target and freezes its Rigidbody until StartAICarsMotion; with false it destroys the spawned
    /// car.
    /// </summary>
    private void InstOrDestroyAICars(bool on)
    {
        if (on)
        {
            Debug.Log("Worked Here");
            _aicarGameObject = Instantiate(AiCarGameObject, AIcarInstPoint.position, AIcarInstPoint.rotation);
            if (IsDestinationControlledAI)
            {
                if (_aicarGameObject.GetComponent<RCC_AICarController>())
                {
                    _aicarGameObject.GetComponent<RCC_AICarController>()._AIType =
                        RCC_AICarController.AIType.FollowWaypoints;
                    _aicarGameObject.GetComponent<RCC_AICarController>().waypointsContainer = WaypointsContainer;
                    // Kinematic keeps the car still through the start delay or the cutscene.
                    _aicarGameObject.GetComponent<Rigidbody>().isKinematic = true;
                }
                else
                {
                    Debug.LogError("No AI controller attached,Wake UP .");
                }
            }
            else if (WillAIChasePlayer)
            {
                if (_aicarGameObject.GetComponent<RCC_AICarController>())
                {
                    _aicarGameObject.GetComponent<RCC_AICarController>()._AIType =
                        RCC_AICarController.AIType.ChaseTarget;
                    _aicarGameObject.GetComponent<RCC_AICarController>().waypointsContainer = WaypointsContainer;
                    _aicarGameObject.GetComponent<RCC_AICarController>().targetChase = Player.transform;
                    _aicarGameObject.GetComponent<Rigidbody>().isKinematic = true;
                }
                else
                {
                    Debug.LogError("No AI controller attached,Wake UP .");
                }
            }
        }
        else
        {
            Destroy(_aicarGameObject);
        }
    }

    private void StartAICarsMotion()
    {
        // Null when no AI car was spawned for this mission.
        if (_aicarGameObject != null)
        {
            _aicarGameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// Sets _destGameObject to a fresh instance for a static destination, otherwise to the spawned
    /// AI car, so destroying the destination then destroys that car.
    /// </summary>
    private void InstOrDestDestination(bool on)
    {
        if (on)
        {
            if (IsDestinationStatic == true)
            {
                _destGameObject = Instantiate(DestinationGameObject, DestinationInstTransform.position,
                    DestinationInstTransform.rotation);
            }
            else
            {
                if (WillAIChasePlayer && (CurrentMissionSuccessType == SuccessType.DistanceToObject))
                {
                    _destGameObject = _aicarGameObject;
                }
                if (IsDestinationControlledAI)
                {
                    _destGameObject = _aicarGameObject;
                }
            }
        }
        else
        {
            Destroy(_destGameObject);
        }
    }

    /// <summary>
    /// ReachPoint, StayPoint and StayPointCheckpoint dereference _destGameObject right away, so a
    /// destination must have been produced for them.
    /// </summary>
    private void SetFinalDestination(bool on)
    {
        if (on)
        {
            ArrowGameObject = GameManager.instance.ArrowLookAt;
            RotatingTransform = GameManager.instance.DestinationLookAtObject;
            // AI cars are spawned before the destination because a non-static destination is the
            // AI car.
            if (InstantiateAICars)
            {
                InstOrDestroyAICars(true);
            }

            switch (CurrentMissionSuccessType)
            {
                case SuccessType.ReachPoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    RotatingTransform.Target = _destGameObject.transform;
                    // ReachPoint tells the FinalDestination to report on arrival; StayPoint sets a
                    // stay time instead.
                    _destGameObject.GetComponent<FinalDestination>().justReach = true;
                    break;
                case SuccessType.StayPoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    RotatingTransform.Target = _destGameObject.transform;
                    _destGameObject.GetComponent<FinalDestination>().stayTime = successDestinationStayTime;
                    break;
                case SuccessType.DistanceToObject:
                    InstOrDestDestination(true);
                    break;
                case SuccessType.TimeStayed:
                    break;
                case SuccessType.DestructionOfObjects:
                    break;
                case SuccessType.Speed:
                    break;
                case SuccessType.StayPointCheckpoint:
                    InstOrDestDestination(true);
                    ArrowGameObject.gameObject.SetActive(true);
                    // Checkpoint prefabs carry the target in their first child, which the arrow
                    // follows and whose FinalDestination gets the stay time.
                    RotatingTransform.Target = _destGameObject.transform.GetChild(0).transform;
                    _destGameObject.GetComponentInChildren<FinalDestination>().stayTime = successDestinationStayTime;
                    break;
                default:
                    // Any SuccessType value not listed throws, here and in every switch on it.
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            
            // Runs whether or not InstantiateAICars was set.
            InstOrDestroyAICars(false);

            switch (CurrentMissionSuccessType)
            {
                case SuccessType.ReachPoint:
                    InstOrDestDestination(false);
                    break;
                case SuccessType.StayPoint:
                    InstOrDestDestination(false);
                    break;
                case SuccessType.DistanceToObject:
                    InstOrDestDestination(false);
                    break;
                case SuccessType.TimeStayed:
                    break;
                case SuccessType.DestructionOfObjects:
                    break;
                case SuccessType.Speed:
                    break;
                case SuccessType.StayPointCheckpoint:
                    InstOrDestDestination(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }
    }

    private void DisableFinalDestination()
    {
        InstOrDestDestination(false);
    }

    /// <summary>
    /// Pushes this mission's texts, cash, stars and index into GameManager; ImpactHitsManager uses
    /// that index to find the current mission.
    /// </summary>
    public void UpdateMissionInfo()
    {
        GameManager.instance.missionFailure.text = FailureCriteriaText;
        GameManager.instance.missionName.text = MissionName;
        GameManager.instance.missionObjective.text = ObjectiveText;
        GameManager.instance.currentMission = MissionIndex;
        GameManager.instance.missionCash.text = CashEarned.ToString();
        GameManager.instance.missionStars.UpdateStars(StarsEarned);
    }

    /// <summary>
    /// TimeStayed takes precedence over a failure time: with successTimeStayed 60 and 15 seconds
    /// elapsed, this returns 45. With neither, it returns 10000, so Time-based star thresholds
    /// below that all pass.
    /// </summary>
    float RemainingTime()
    {
        if (CurrentMissionSuccessType == SuccessType.TimeStayed)
        {
            return successTimeStayed - _timeSinceStart;
        }
        else if (isFailureTime)
        {
            return failureTime - _timeSinceStart;
        }
        return 10000f;
    }

    public void DamageController()
    {
        Debug.Log("DAMAGECONTROLLER is Called on " + gameObject.name);
        // Hits count only when damage can fail the mission and play is running; with failureDamage
        // 3, the third counted hit fails the mission.
        if ((isFailureDamage)&&(CurrentMissionState==MissionState.DuringMission))
        {
            _vehicleHitsCount++;
            HUDAndBars();
            Debug.Log("DAMAGECONTROLLER is Called on " + gameObject.name +"Is Failure Worked. Vehicle Hits are "+_vehicleHitsCount);
            if (_vehicleHitsCount >= failureDamage)
            {
                CompleteMission(false);
            }
        }
    }
    public void EnemyHitsController()
    {
        if (CurrentMissionState == MissionState.DuringMission)
        {
            Debug.Log("VehicleHitsCONTROLLER is Called on " + gameObject.name);
            _enemiesDestroyed++;
            HUDAndBars();
            // Destruction counts toward success when that is the success type; only otherwise does
            // a failure destruction limit apply.
            if (CurrentMissionSuccessType == SuccessType.DestructionOfObjects)
            {
                if (_enemiesDestroyed >= successDestructionCount)
                {
                    CompleteMission(true);
                }
            }
            else if (isFailureDestruction)
            {
                if (_enemiesDestroyed >= failureDestructionCount)
                {
                    CompleteMission(false);
                }
            }
        }
    }

    public void ObjectiveReachedController()
    {
        if (CurrentMissionState == MissionState.DuringMission)
        {
            Debug.Log("ObjectiveReachedController is Called on " + gameObject.name);
            // Awake set this from the success type, so goal arrival completes only ReachPoint,
            // StayPoint and StayPointCheckpoint missions.
            if (isSuccessReachPoint)
            {
                CompleteMission(true);
            }
        }
    }

    public void CalculateTime()
    {
        if (CurrentMissionState == MissionState.DuringMission)
        {
            // This clock drives time failure, TimeStayed success and RemainingTime.
            _timeSinceStart += Time.deltaTime;
            HUDAndBars();
            if (isFailureTime)
            {
                if (_timeSinceStart >= failureTime)
                {
                    CompleteMission(false);
                    CancelInvoke("CalculateTime");
                }
            }
            if (CurrentMissionSuccessType == SuccessType.TimeStayed)
            {
                if (_timeSinceStart >= successTimeStayed)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateTime");
                }
            }
        }
    }

    private void CalculateDistance()
    {
        if (CurrentMissionState == MissionState.DuringMission)
        {
            // An extra guard: nothing is sampled once the game leaves MissionState.
            if (GameManager.instance.CurrentState != GameManager.GameState.MissionState)
                return;
            // Measured to _destGameObject, which may be the AI car, and rounded, so 42.6 units
            // becomes 43.
            _distanceToObject = Mathf.RoundToInt(
                Vector3.Distance(_destGameObject.transform.position, Player.transform.position));
            HUDAndBars();
            Debug.Log("The distance to the object is" + _distanceToObject);
            if (isFailureDistance)
            {
                if (_distanceToObject > failureDistance)
                {
                    CompleteMission(false);
                    CancelInvoke("CalculateDistance");
                }
            }
            if (CurrentMissionSuccessType == SuccessType.DistanceToObject)
            {
                // Success means the distance rises above successDistance, the same direction as
                // the failure test.
                if (_distanceToObject > successDistance)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateDistance");
                }
            }
        }
    }

    private void CalculateSpeed()
    {
        if (GameManager.instance.CurrentState != GameManager.GameState.MissionState)
            return;

        if (CurrentMissionState == MissionState.DuringMission)
        {

            // Tracks the peak: a speed of 80.6 rounds to 81 and replaces a stored 79, while slower
            // samples change nothing.
            if (_highSpeed < Mathf.RoundToInt(Player.GetComponent<VehicleSpecs>().GetSpeed()))
            {
                _highSpeed = Mathf.RoundToInt(Player.GetComponent<VehicleSpecs>().GetSpeed());
                HUDAndBars();
            }

            if (isFailureSpeed)
            {
                // With failureSpeed 100, a peak of 100 keeps going and 101 fails.
                if (_highSpeed > failureSpeed)
                {
                    CompleteMission(false);
                    CancelInvoke("CalculateSpeed");
                }
            }
            if (CurrentMissionSuccessType == SuccessType.Speed)
            {
                if (_highSpeed > successSpeed)
                {
                    CompleteMission(true);
                    CancelInvoke("CalculateSpeed");
                }
            }
        }
    }

    /// <summary>
    /// Refreshes widgets for the success type, then for each failure flag in turn. Shared widgets
    /// such as DistanceBar and ObjectsDestoyedText end up showing whatever the last flag wrote to
    /// them.
    /// </summary>
    private void HUDAndBars()
    {
        switch (CurrentMissionSuccessType)
        {
            case SuccessType.ReachPoint:
                break;
            case SuccessType.StayPoint:
                // StayPoint progress is the destination's own timer divided by the required stay
                // time.
                GameManager.instance.DistanceBar.fillAmount = _destGameObject.GetComponent<FinalDestination>().timer /
                                                              successDestinationStayTime;
                break;
            case SuccessType.DistanceToObject:
                // successDistance is a float, so this divides as floats: 30 over 60 gives 0.5.
                GameManager.instance.DistanceBar.fillAmount = _distanceToObject / successDistance;
                break;
            case SuccessType.TimeStayed:
                GameManager.instance.DistanceBar.fillAmount = _timeSinceStart / successTimeStayed;
                GameManager.instance.TimeLimitText.text = FloatTime.FloatToTime(RemainingTime(), "#0:00.00");
                break;
            case SuccessType.DestructionOfObjects:
                GameManager.instance.ObjectsDestoyedText.text = _enemiesDestroyed.ToString();
                GameManager.instance.ObjectsTotalText.text = "  / " + successDestructionCount.ToString();
                break;
            case SuccessType.Speed:
                GameManager.instance.ObjectsDestoyedText.text = _highSpeed.ToString();
                GameManager.instance.ObjectsTotalText.text = successSpeed.ToString();
                break;
            case SuccessType.StayPointCheckpoint:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }


        if (isFailureDamage)
        {
            // The cast stops the division from truncating: 2 hits out of 5 give 0.4 instead of 0.
            GameManager.instance.DamageBar.fillAmount = (float)_vehicleHitsCount/failureDamage;
        }

        if (isFailureDestruction)
        {
            GameManager.instance.ObjectsDestoyedText.text = _enemiesDestroyed.ToString();
            GameManager.instance.ObjectsTotalText.text = failureDestructionCount.ToString();
        }

        if (isFailureDistance)
        {
            GameManager.instance.DistanceBar.fillAmount = _distanceToObject/failureDistance;
        }

        if (isFailureSpeed)
        {
            GameManager.instance.ObjectsDestoyedText.text = _highSpeed.ToString();
            GameManager.instance.ObjectsTotalText.text = failureSpeed.ToString();
        }
        if (isFailureTime)
        {
            GameManager.instance.TimeLimitText.text = FloatTime.FloatToTime(RemainingTime(), "#0:00.00");
        }


    }

    /// <summary>
    /// Shows or hides the HUD pieces for the success type and failure flags, the same set
    /// HUDAndBars writes; called with true on start and false on teardown.
    /// </summary>
    private void InitiateBarsAndHUD(bool on)
    {
        switch (CurrentMissionSuccessType)
        {
            case SuccessType.ReachPoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
                break;
            case SuccessType.StayPoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
                GameManager.instance.DistanceBarBase.SetActive(on);
                break;
            case SuccessType.DistanceToObject:
                GameManager.instance.DistanceBarBase.SetActive(on);
                break;
            case SuccessType.TimeStayed:
                GameManager.instance.DistanceBarBase.SetActive(on);
                GameManager.instance.TimeLimitTextBase.SetActive(on);
                break;
            case SuccessType.DestructionOfObjects:
                GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
                break;
            case SuccessType.Speed:
                GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
                break;
            case SuccessType.StayPointCheckpoint:
                GameManager.instance.ArrowLookAt.gameObject.SetActive(on);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        if (isFailureDamage)
        {
            GameManager.instance.DamageBarBase.SetActive(on);

        }

        if (isFailureDestruction)
        {
            GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
        }

        if (isFailureDistance)
        {
            GameManager.instance.DistanceBarBase.SetActive(on);
        }

        if (isFailureSpeed)
        {
            GameManager.instance.ObjectsDestoyedTextBase.SetActive(on);
        }
        if (isFailureTime)
        {
            GameManager.instance.TimeLimitTextBase.SetActive(on);
        }
        // The pause screen texts are set on both setup and teardown.
        GameManager.instance.PauseHeaderText.text = ObjectiveText;
        GameManager.instance.PauseFooterText.text = FailureCriteriaText;
    }

    private void ChangeStartingMissionText()
    {
        GameManager.instance.ObjectiveTextStart.text = ObjectiveText;
        GameManager.instance.FailureTextEnd.text = FailureCriteriaText;
    }

    #endregion

    #region Built In Methods

    void Awake()
    {
        // The index comes from position among siblings, so reordering mission objects changes
        // which saved stars and completion a mission reads.
        MissionIndex = transform.GetSiblingIndex();
        StarsEarned = PlayerPrefsManager.GetStarsForLevel(MissionIndex);
        switch (CurrentMissionSuccessType)
        {
            case SuccessType.ReachPoint:
                isSuccessReachPoint = true;
                break;
            case SuccessType.StayPoint:
                isSuccessReachPoint = true;
                break;
            case SuccessType.DistanceToObject:
                isSuccessReachPoint = false;
                break;
            case SuccessType.TimeStayed:
                isSuccessReachPoint = false;
                break;
            case SuccessType.DestructionOfObjects:
                isSuccessReachPoint = false;
                break;
            case SuccessType.Speed:
                isSuccessReachPoint = false;
                break;
            case SuccessType.StayPointCheckpoint:
                isSuccessReachPoint = true;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Offers the mission only in free roam, so touching the trigger during another mission
        // does nothing.
        if ((other.CompareTag("Player"))&&(GameManager.instance.CurrentState==GameManager.GameState.FreeRoamState))
        {
            Player = other.GetComponentInParent<VehicleSpecs>().gameObject;
            UpdateMissionInfo();
            GameManager.instance.MissionStatementCanvas.SetActive(true);
            Debug.Log(other.transform.position);
            // Slows the game while the mission statement canvas is up; RestartMission sets it back
            // to 1.
            Time.timeScale = 0.2f;
        }
    }

    #endregion

    /// <summary>
    /// Normal order is MissionWaitToStart, DuringMission, MissionWaitToEnd, then MissionSuccess or
    /// MissionFailed.
    /// </summary>
    public enum MissionState
    {
        DuringMission,
        MissionFailed,
        MissionSuccess,
        MissionWaitToStart,
        MissionWaitToEnd
    }

    /// <summary>
    /// Time, EnemiesDestroyed and HighSpeed pass a threshold when the value is greater; Distance
    /// and DamageControl pass when it is smaller.
    /// </summary>
    public enum StarsBasedOn
    {
        Time,
        Distance,
        EnemiesDestroyed,
        HighSpeed,
        DamageControl
    }

    /// <summary>
    /// ReachPoint, StayPoint, DistanceToObject and StayPointCheckpoint spawn a destination; the
    /// others are judged by counters and samplers.
    /// </summary>
    public enum SuccessType
    {
        ReachPoint,
        StayPoint,
        DistanceToObject,
        TimeStayed,
        DestructionOfObjects,
        Speed,
        StayPointCheckpoint
    }
}
