/*
 * Builds a whole playable scene in code for a host program: a UI root with named canvases and
 * widgets, the manager objects, three player cars, eight missions and a row of world objects to
 * the east. Inspector references are wired partly by hand and partly by reflection. The reflection
 * first matches public GameManager field names to objects in the Named table, then Fill creates
 * whatever is still empty. Managers, the UI root and the mission parent are created inactive and
 * recorded in Sleeping, so none of them wakes until Build ends and activates them in list order.
 * Screen then reports what is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the main scene file holds: the managers with their inspector values, the UI, three cars,
/// the missions and the world's pickups. Everything is built inactive and then woken up in order.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Objects deactivated by Sleep, in creation order; Build activates them in this order at its
    /// end, after moving GameManager and SoundManager to the back.
    /// </summary>
    static readonly List<GameObject> Sleeping = new List<GameObject>();
    /// <summary>
    /// Lookup by object name for the canvases, the Layout entries and the shared Prefabs root; the
    /// reflection pass in Build matches GameManager field names against these keys, so a key must
    /// equal its field name exactly.
    /// </summary>
    static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

    // UI objects and the parent each one sits under, by field name.
    static readonly string[,] Layout =
    {
        { "normalGarageStateCanvas", "garageStateCanvas" }, { "carNameText", "normalGarageStateCanvas" },
        { "GSPriceText", "normalGarageStateCanvas" }, { "accelerationStatsBar", "normalGarageStateCanvas" },
        { "handlingStatsBar", "normalGarageStateCanvas" }, { "topSpeedStatsBar", "normalGarageStateCanvas" },
        { "brakesStatsBar", "normalGarageStateCanvas" }, { "mileageStatsBar", "normalGarageStateCanvas" },
        { "toughnessStatsBar", "normalGarageStateCanvas" }, { "selectedVehiclePanel", "normalGarageStateCanvas" },
        { "newVehiclePanel", "normalGarageStateCanvas" },
        { "fuelAmountNeedle", "GamePlayStateCanvas" }, { "DamageBarBase", "GamePlayStateCanvas" },
        { "DamageBar", "DamageBarBase" }, { "TimeLimitTextBase", "GamePlayStateCanvas" },
        { "TimeLimitText", "TimeLimitTextBase" }, { "DistanceBarBase", "GamePlayStateCanvas" },
        { "DistanceBar", "DistanceBarBase" }, { "ObjectsDestoyedTextBase", "GamePlayStateCanvas" },
        { "ObjectsDestoyedText", "ObjectsDestoyedTextBase" }, { "ObjectsTotalText", "ObjectsDestoyedTextBase" },
        { "SpeedBarBase", "GamePlayStateCanvas" }, { "SpeedBar", "SpeedBarBase" },
        { "TestDriveTimeLeftText", "GamePlayStateCanvas" }, { "TestDriveTimeLeftFillBar", "GamePlayStateCanvas" },
        { "missionName", "MissionStatementCanvas" }, { "missionObjective", "MissionStatementCanvas" },
        { "missionCash", "MissionStatementCanvas" }, { "missionFailure", "MissionStatementCanvas" },
        { "abortButton", "pauseStateCanvas" }, { "restartButton", "pauseStateCanvas" },
        { "respawnButton", "pauseStateCanvas" }, { "menuButton", "pauseStateCanvas" },
        { "PauseHeaderText", "pauseStateCanvas" }, { "PauseFooterText", "pauseStateCanvas" },
        { "TreasurePauseStatsText", "pauseStateCanvas" }, { "SpecialPauseStatsText", "pauseStateCanvas" },
        { "VehiclesUnlockedPauseStatsText", "pauseStateCanvas" }, { "MissionsCompletedPauseStatsText", "pauseStateCanvas" },
        { "refuelDoneButton", "refuelCanvas" }, { "ObjectiveTextStart", "MissionStartSequenceCanvas" },
        { "FailureTextEnd", "MissionEndFailureSequenceCanvas" }, { "MissionDoubleRewardButton", "missionCompleteCanvas" },
        { "missionCSName", "CutsceneCanvas" }, { "missionCSObjective", "CutsceneCanvas" },
    };

    public static void Build()
    {
        // Both tables are static, so they are emptied first; otherwise a second Build would reuse
        // the old Prefabs root and also activate objects left from the earlier scene.
        Sleeping.Clear();
        Named.Clear();
        // Only the root is slept; its children stay active themselves and become active in
        // hierarchy with it, so no UI component wakes before the final loop.
        GameObject ui = Sleep(new GameObject("UI"));
        // Created inactive, so GameManager's Awake waits until every reference below is set.
        var gm = Manager<GameManager>("GameManager");
        foreach (var canvas in new[] { "beginStateCanvas", "garageStateCanvas", "settingsStateCanvas", "storeStateCanvas",
                     "GamePlayStateCanvas", "MissionStatementCanvas", "pauseStateCanvas", "HUDCanvas", "refuelCanvas",
                     "MissionStartSequenceCanvas", "MissionEndFailureSequenceCanvas", "missionCompleteCanvas", "CutsceneCanvas" })
        {
            Named[canvas] = Child(ui.transform, canvas);
        }
        for (int i = 0; i < Layout.GetLength(0); i++)
        {
            // Rows are listed parent first, because each row looks up its parent in Named:
            // DamageBar must follow DamageBarBase, and a row whose parent is not yet added throws
            // KeyNotFoundException.
            Named[Layout[i, 0]] = Child(Named[Layout[i, 1]].transform, Layout[i, 0]);
        }
        foreach (var field in typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Every public GameManager field whose name is a Named key gets that object, either
            // directly for a GameObject field or as a new component of the field's type added to
            // it; fields with no matching key wait for Fill.
            if (!Named.TryGetValue(field.Name, out GameObject go)) continue;
            field.SetValue(gm, field.FieldType == typeof(GameObject) ? go : go.AddComponent(field.FieldType));
        }
        // Array fields whose names are not in Named, so each is set by hand with a single Text
        // under the begin canvas.
        gm.distanceTravelledText = new[] { Child(Named["beginStateCanvas"].transform, "distanceTravelledText").AddComponent<Text>() };
        gm.starsEarnedText = new[] { Child(Named["beginStateCanvas"].transform, "starsEarnedText").AddComponent<Text>() };
        gm.cashEarnedText = new[] { Child(Named["beginStateCanvas"].transform, "cashEarnedText").AddComponent<Text>() };
        foreach (var bar in new[] { gm.accelerationStatsBar, gm.handlingStatsBar, gm.topSpeedStatsBar, gm.brakesStatsBar, gm.mileageStatsBar, gm.toughnessStatsBar })
        {
            // The stat bars got Image components in the reflection pass; only the Filled type lets
            // fillAmount control how much of each bar shows.
            bar.type = Image.Type.Filled;
        }
        gm.missionStars = Child(Named["MissionStatementCanvas"].transform, "missionStars").AddComponent<MissionStatementStars>();
        gm.missionStars.gameObject.AddComponent<Image>();
        // Index i holds a sprite named i followed by Stars, so i = 2 gives 2Stars; four sprites
        // cover indices 0 to 3.
        gm.missionStars.StarsSprites = Enumerable.Range(0, 4).Select(i => Asset<Sprite>(i + "Stars")).ToArray();
        gm.shareURL = "https://example.com/share";
        gm.facebookURL = "https://example.com/facebook";
        gm.TestDriveTimeLimit = 120;
        gm.waitTime = 1;
        gm.PauseFreeRoamHeaderString = "Free Roam";
        gm.PauseFreeRoamFooterString = "Drive anywhere";
        gm.PauseTestDriveHeaderString = "Test Drive";
        gm.PauseTestDriveFooterString = "Try the car before you buy it";
        gm.languageChanger = Manager<ChangeLanguage>("ChangeLanguage");
        // Ten labels under the settings canvas, LanguageEnglish through LanguageItalian, each
        // showing its language name, with English at index 0.
        gm.languageChanger.languageButtonText = new[] { "English", "Chinese", "Spanish", "Arabic", "German", "Korean", "French", "Russian", "Japanese", "Italian" }
            .Select(name => UiText(Named["settingsStateCanvas"].transform, "Language" + name, name)).ToArray();
        // All but index 0 are hidden; ChangeLanguage.Start later shows the one at the saved
        // language index, which therefore has to be below ten.
        for (int i = 1; i < 10; i++) gm.languageChanger.languageButtonText[i].gameObject.SetActive(false);

        GameObject arrow = Child(Named["GamePlayStateCanvas"].transform, "ArrowLookAt");
        gm.ArrowLookAt = arrow.AddComponent<TakeRotationFrom>();
        // A root of its own, slept like the managers, so its component also wakes in the final
        // loop.
        gm.DestinationLookAtObject = Sleep(new GameObject("DestinationLookAtObject")).AddComponent<RotateTowardsDestination>();

        // Must follow the canvas setup, since BuildManagers reads settingsStateCanvas,
        // refuelCanvas and HUDCanvas from Named.
        BuildManagers(ui.transform);
        // Not slept; it stays active at the world origin.
        gm.VehicleStartingPosition = new GameObject("VehicleStartingPosition");
        // After the price come topSpeed, acceleration, handling, brakes, mileage and toughness;
        // Rookie is free, Falcon costs 5000 and Titan 20000.
        gm.vehicleArray = new[]
        {
            Car("Car_Rookie", "Rookie", 0, 0.4f, 0.5f, 0.6f, 0.5f, 0.5f, 0.5f),
            Car("Car_Falcon", "Falcon", 5000, 0.7f, 0.6f, 0.7f, 0.6f, 0.4f, 0.2f),
            Car("Car_Titan", "Titan", 20000, 0.9f, 0.8f, 0.8f, 0.9f, 0.3f, 0.9f),
        };
        // UnlockAllVehicles numbers each car by its sibling index, so the cars share a parent in array order.
        Transform vehicles = new GameObject("Vehicles").transform;
        // false keeps each car's local transform, so all three sit at the Vehicles origin; they
        // stay inactive, as Car never adds them to Sleeping.
        foreach (var car in gm.vehicleArray) car.transform.SetParent(vehicles, false);
        gm.missionParent = Sleep(new GameObject("missionParent"));
        // The first car, Rookie, is the Player reference every mission gets.
        BuildMissions(gm.missionParent.transform, gm.vehicleArray[0]);
        BuildWorld();
        // Creates the GameManager references still empty under the UI root; the hidden list below
        // reads some of them, such as MissionEndSuccessSequenceCanvas and the star canvases, so it
        // must come after this call.
        Fill(gm, ui.transform);
        foreach (var hidden in new[] { gm.MissionStartSequenceCanvas, gm.MissionEndSuccessSequenceCanvas, gm.MissionEndFailureSequenceCanvas,
                     gm.CutsceneCanvas, gm._1StarsCanvas, gm._2StarsCanvas, gm._3StarsCanvas, gm.damagedCarDuringTestDriveCanvas })
        {
            // Deactivated while the UI root is still asleep, so these canvases stay hidden when it
            // wakes.
            hidden.SetActive(false);
        }

        // The GameManager wakes after the managers it calls in its Awake, and the SoundManager after it,
        // as its Awake reads the sound setting that a first run saves.
        GameObject sound = Sleeping.Find(go => go.name == "SoundManager");
        // Remove then Add moves each to the end, leaving every other slept object in creation
        // order, then GameManager, then SoundManager.
        Sleeping.Remove(gm.gameObject);
        Sleeping.Remove(sound);
        Sleeping.Add(gm.gameObject);
        Sleeping.Add(sound);
        // Each SetActive(true) runs that object's Awake and OnEnable at once, so list order is
        // wake order; the UI root, created first, wakes first.
        foreach (var go in Sleeping) go.SetActive(true);
    }

    /// <summary>
    /// Creates the slept managers and the UI pieces they reference; it reads canvases from Named,
    /// so those must exist before it runs.
    /// </summary>
    static void BuildManagers(Transform ui)
    {
        var cameras = Manager<CameraManager>("CameraManager");
        cameras._rcc_camera = cameras.gameObject.AddComponent<RCC_Camera>();
        // Tagged MainCamera so Camera.main returns it; it and the cutscene camera are left active,
        // not slept.
        cameras._mainCamera = new GameObject("MainCamera") { tag = "MainCamera" };
        cameras._mainCamera.AddComponent<Camera>();
        cameras._mainCamera.transform.position = new Vector3(0, 3, -8);
        cameras._cutsceneCamera = new GameObject("CutsceneCamera");
        cameras._cutsceneCamera.AddComponent<Camera>();

        var sound = Manager<SoundManager>("SoundManager");
        // Two separate AudioSources so effects and music can play at once; both are set before
        // Fill, which keeps fields that already hold an object.
        sound.efxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        Fill(sound, sound.transform);

        var settings = Manager<SettingsManager>("SettingsManager");
        Transform settingsCanvas = Named["settingsStateCanvas"].transform;
        // The sound and music labels sit inside Image buttons; the other settings labels sit
        // directly on the settings canvas.
        settings.SoundText = UiText(Child(settingsCanvas, "SoundButton").AddComponent<Image>().transform, "SoundText", "On");
        settings.musicText = UiText(Child(settingsCanvas, "MusicButton").AddComponent<Image>().transform, "musicText", "On");
        settings.controlsTypeButtonText = UiText(settingsCanvas, "controlsTypeButtonText", "Touch");
        settings.graphicsTypeButtonText = UiText(settingsCanvas, "graphicsTypeButtonText", "Normal");
        settings.Sensitivityext = UiText(settingsCanvas, "Sensitivityext", "Normal");
        Fill(settings, settings.transform);

        Manager<VehicleInputMapper>("VehicleInputMapper");

        var feedback = Manager<FeedbackManager>("FeedbackManager");
        // A child of the UI root, so it wakes together with it.
        Transform feedbackCanvas = Child(ui, "FeedbackCanvas").transform;
        feedback.CanvasText = UiText(feedbackCanvas, "CanvasText", "");
        feedback.SmallText = UiText(feedbackCanvas, "SmallText", "");
        // Both texts start hidden and empty; Screen also skips empty labels.
        feedback.CanvasText.gameObject.SetActive(false);
        feedback.SmallText.gameObject.SetActive(false);
        feedback.GradientLooks = new[] { Color.white, Color.green, Color.red };
        // The popup prefabs hang under the shared Prefabs root, like the mission prefabs, so they
        // stay out of the scene.
        Transform prefabs = Prefabs();
        feedback.warningPopupPrefab = Popup(prefabs, "WarningPopup");
        feedback.notificationPopupPrefab = Popup(prefabs, "NotificationPopup");
        feedback.rewardPopupPrefab = Popup(prefabs, "RewardPopup");
        feedback.unlockPopupPrefab = Popup(prefabs, "UnlockPopup");
        Fill(feedback, feedbackCanvas);
        // ScoringCanvasElement is created only by the Fill call above, so it can be hidden only
        // after that call.
        feedback.ScoringCanvasElement.SetActive(false);

        var tips = Manager<RandomTextChooser>("RandomTextChooser");
        // One RanText entry: a tip label on the refuel canvas and three strings to pick from.
        tips.AllTheTexts = new[]
        {
            new RandomTextChooser.RanText
            {
                CurrentText = UiText(Named["refuelCanvas"].transform, "TipText", ""),
                TextOptions = new[] { "Fuel boxes fill the tank.", "Repair boxes fix the car.", "Missions pay in cash and stars." },
            },
        };

        Manager<AdsManager>("AdsManager");
        Manager<CustomAnalytics>("CustomAnalytics");
        Manager<ImpactHitsManager>("ImpactHitsManager");
        Manager<DriftManager>("DriftManager");
        var resetPoints = Manager<ResetPoints>("ResetPoints");
        // Three reset points named ResetPoint0, ResetPoint500 and ResetPoint-500 at those x
        // positions; ResetPoints sits at the origin, so world and local positions agree.
        foreach (var x in new[] { 0, 500, -500 })
        {
            Child(resetPoints.transform, "ResetPoint" + x).transform.position = new Vector3(x, 0, 0);
        }
        Manager<LanguageManager>("LanguageManager");
        var scores = Manager<UIManager>("UIManager");
        Transform hud = Named["HUDCanvas"].transform;
        scores.Drift = Child(hud, "DriftScore").AddComponent<TextMeshProUGUI>();
        scores.Airtime = Child(hud, "AirtimeScore").AddComponent<TextMeshProUGUI>();
        scores.HighSpeed = Child(hud, "HighSpeedScore").AddComponent<TextMeshProUGUI>();
        foreach (var score in new Component[] { scores.Drift, scores.Airtime, scores.HighSpeed })
        {
            // Each HUD score label gets a DOTweenAnimation on its own object.
            score.gameObject.AddComponent<DOTweenAnimation>();
        }
        Manager<ButtonManager>("ButtonManager");
    }

    /// <summary>
    /// Builds one inactive player car from its VehicleSpecs values and the shared body parts.
    /// </summary>
    static GameObject Car(string objectName, string carName, int price, float topSpeed, float acceleration, float handling,
        float brakes, float mileage, float toughness)
    {
        GameObject car = new GameObject(objectName) { tag = "Player" };
        // Deactivated before any component is added, so none of them wakes here; the car is not in
        // Sleeping and stays inactive after Build.
        car.SetActive(false);
        var specs = car.AddComponent<VehicleSpecs>();
        specs.carName = carName;
        specs.carPrice = price;
        specs.topSpeed = topSpeed;
        specs.acceleration = acceleration;
        specs.handling = handling;
        specs.brakes = brakes;
        specs.mileage = mileage;
        specs.toughness = toughness;
        // Each car gets its own material named after it, such as RookiePaint.
        specs.materials = new Material(new Shader()) { name = carName + "Paint" };
        return CarBody(car);
    }

    /// <summary>
    /// Shared by the player cars and the AI car prefab; the collider is 2 wide, 1.5 high and 4 long
    /// on x, y and z.
    /// </summary>
    static GameObject CarBody(GameObject car)
    {
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        return car;
    }

    // One mission for each success type, placed west of the start.
    static void BuildMissions(Transform parent, GameObject player)
    {
        // The same root the feedback popups use, since Named is cleared only at the start of
        // Build.
        Transform prefabs = Prefabs();
        GameObject destination = Destination(prefabs, "DestinationPrefab");
        // This prefab is not a destination itself; it holds one as a child named
        // CheckpointDestination.
        GameObject checkpointDestination = Child(prefabs, "CheckpointDestinationPrefab");
        Destination(checkpointDestination.transform, "CheckpointDestination");
        // The AI prefab has the player car body plus an AI controller; every mission shares this
        // one prefab.
        GameObject aiCar = CarBody(Child(prefabs, "AICarPrefab"));
        aiCar.AddComponent<RCC_AICarController>();
        // One active free-roam object shared by every mission.
        GameObject freeRoam = new GameObject("FreeRoamEnvironment");

        // Creates one mission under parent and sets the values all missions share; callers then
        // set the ones for its success type.
        Mission Add(string name, Mission.SuccessType success, string objective, string failure, int cash)
        {
            // Counting children before adding numbers the missions 0, 1, 2 in call order, which
            // sets both the name, such as Mission0_ReachPoint, and the x position.
            int index = parent.childCount;
            GameObject go = Child(parent, "Mission" + index + "_" + success);
            // Missions sit 100 apart going west: index 0 at x = -200, index 3 at -500, index 7 at
            // -900.
            float x = -200 - 100 * index;
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
            go.GetComponent<BoxCollider>().isTrigger = true;
            var mission = go.AddComponent<Mission>();
            mission.MissionName = name;
            mission.CurrentMissionSuccessType = success;
            mission.ObjectiveText = objective;
            mission.FailureCriteriaText = failure;
            mission.CashEarned = cash;
            mission.Player = player;
            mission.FreeRoamEnvironment = freeRoam;
            // The points line up along z at the mission's x: end at -20, AI car at 20, start at 50
            // and destination at 300.
            mission.MissionStartingPosition = Child(go.transform, "Start").transform;
            mission.MissionStartingPosition.position = new Vector3(x, 0, 50);
            mission.MissionEndPosition = Child(go.transform, "End").transform;
            mission.MissionEndPosition.position = new Vector3(x, 0, -20);
            mission.DestinationGameObject = destination;
            mission.DestinationInstTransform = Child(go.transform, "Destination").transform;
            mission.DestinationInstTransform.position = new Vector3(x, 0, 300);
            mission.IsDestinationStatic = true;
            mission.AiCarGameObject = aiCar;
            mission.AIcarInstPoint = Child(go.transform, "AICarPoint").transform;
            mission.AIcarInstPoint.position = new Vector3(x, 0, 20);
            // Default thresholds in ascending order; several missions below replace them.
            mission.StarsAwardingNumbers = new[] { 0, 10, 20, 30 };
            return mission;
        }

        var reach = Add("Harbour Run", Mission.SuccessType.ReachPoint, "Reach the harbour", "Within 60 s, and stay near the road", 1000);
        reach.isFailureTime = true;
        reach.failureTime = 60;
        reach.isFailureDistance = true;
        reach.failureDistance = 400;
        var stay = Add("Parking Pro", Mission.SuccessType.StayPoint, "Stay 3 s in the parking spot", "Don't pass 150 km/h", 800);
        stay.successDestinationStayTime = 3;
        stay.isFailureSpeed = true;
        stay.failureSpeed = 150;
        stay.StarsAreEarnedBy = Mission.StarsBasedOn.HighSpeed;
        var escape = Add("Escape", Mission.SuccessType.DistanceToObject, "Get 100 m away from the chaser", "Within 40 s", 1200);
        escape.successDistance = 100;
        escape.InstantiateAICars = true;
        escape.WillAIChasePlayer = true;
        // Overrides the static destination that Add sets; no other mission here does.
        escape.IsDestinationStatic = false;
        escape.isFailureTime = true;
        escape.failureTime = 40;
        escape.StarsAreEarnedBy = Mission.StarsBasedOn.Distance;
        escape.StarsAwardingNumbers = new[] { 200, 120, 110, 105 };
        var survive = Add("Survivor", Mission.SuccessType.TimeStayed, "Keep driving for 20 s", "Three hits fail it", 600);
        survive.successTimeStayed = 20;
        survive.isFailureDamage = true;
        survive.failureDamage = 3;
        survive.StarsAreEarnedBy = Mission.StarsBasedOn.DamageControl;
        survive.StarsAwardingNumbers = new[] { 5, 3, 2, 1 };
        // Keeps the scripted mission's damage limit equal to failureDamage, both 3.
        survive.ScriptedRacingMission.MissionValues.CheckDamage = true;
        survive.ScriptedRacingMission.MissionValues.MaxDamage = 3;
        var wreck = Add("Wrecker", Mission.SuccessType.DestructionOfObjects, "Destroy 2 targets", "Within 90 s", 1500);
        wreck.successDestructionCount = 2;
        wreck.isFailureTime = true;
        wreck.failureTime = 90;
        wreck.StarsAreEarnedBy = Mission.StarsBasedOn.EnemiesDestroyed;
        wreck.StarsAwardingNumbers = new[] { 0, 1, 1, 1 };
        var speed = Add("Speed Trap", Mission.SuccessType.Speed, "Pass 120 km/h", "Destroy nothing", 700);
        speed.successSpeed = 120;
        speed.isFailureDestruction = true;
        speed.failureDestructionCount = 1;
        speed.StarsAreEarnedBy = Mission.StarsBasedOn.HighSpeed;
        var checkpoint = Add("Checkpoint Stop", Mission.SuccessType.StayPointCheckpoint, "Stop 2 s at the checkpoint", "None", 900);
        // Replaces the shared destination with the checkpoint prefab built above.
        checkpoint.DestinationGameObject = checkpointDestination;
        checkpoint.successDestinationStayTime = 2;
        // A second ReachPoint mission, index 7, which carries the cutscene.
        var movie = Add("Night Delivery", Mission.SuccessType.ReachPoint, "Deliver the package", "None", 2000);
        movie.IsCutsceneAvailable = true;
        movie.CutsceneTextString = "The client is waiting at the docks.";
        // The cutscene object is a child of the mission, so it sits at that mission's x = -900.
        movie.CutSceneObject = Child(movie.transform, "Cutscene").AddComponent<CinemaDirector.Cutscene>();
    }

    // The pickups and hit objects, east of the start and apart from each other.
    static void BuildWorld()
    {
        // Makes an active root object at (x, 0, 0) with a 4-unit box collider, a trigger unless
        // trigger is false.
        GameObject Place(string name, float x, bool trigger = true)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
            go.GetComponent<BoxCollider>().isTrigger = trigger;
            return go;
        }

        GameObject fuel = Place("FuelBox", 100);
        // Each pickup points AncestorObject at its own object.
        fuel.AddComponent<FuelBox>().AncestorObject = fuel;
        GameObject repair = Place("RepairBox", 150);
        repair.AddComponent<RepairBox>().AncestorObject = repair;
        GameObject treasure = Place("SpecialTreasure", 200);
        treasure.AddComponent<SpecialTreasureHit>().AncestorObject = treasure;
        float x = 250;
        foreach (ObjectHitController.ObjectHitType type in Enum.GetValues(typeof(ObjectHitController.ObjectHitType)))
        {
            // x += 50 adds before use, so the first hit object lands at 300, the second at 350 and
            // the seventh at 600; each is named Hit plus its enum value.
            var hit = Place("Hit" + type, x += 50).AddComponent<ObjectHitController>();
            hit.CurrentHitType = type;
            hit.CashPrize = 250;
            hit.TrafficHitPenalty = 50;
            hit.ExplosionDamage = 1;
        }
        for (int i = 1; i <= 2; i++)
        {
            // 250 + 50 * 7 is where the seventh hit object lands, so the targets go 50 and 100
            // past it, at 650 and 700; two of them match the Wrecker mission's
            // successDestructionCount.
            Place("Target" + i, 250 + 50 * 7 + 50 * i).AddComponent<ObjectHitController>().CurrentHitType = ObjectHitController.ObjectHitType.DestroyObject;
        }
        // Solid rather than a trigger, with a kinematic Rigidbody so physics never moves it.
        GameObject traffic = Place("TrafficCar", 800, false);
        traffic.AddComponent<TrafficHit>();
        traffic.AddComponent<Rigidbody>().isKinematic = true;
        var explosion = Place("ExplosiveBarrel", 900).AddComponent<ExplosionObject>();
        explosion.ExplosionObj = Child(explosion.transform, "Fire");
        explosion.ExplosionObj.SetActive(false);
        explosion.ExplosionRadius = 20;
        explosion.ExplosionPower = 1000;
        // A loose crate 10 units from the barrel, inside its 20-unit ExplosionRadius.
        Place("Crate", 910, false).AddComponent<Rigidbody>();
        var checkpoint = new GameObject("Checkpoint").AddComponent<Checkpoint>();
        // Three checkpoint objects in x order; SetParent with true keeps their world positions
        // under the Checkpoint root at the origin.
        checkpoint.CPArray = new[] { 1000, 1050, 1100 }.Select(cx =>
        {
            GameObject cp = Place("CheckpointObject" + cx, cx);
            cp.transform.SetParent(checkpoint.transform, true);
            cp.AddComponent<CheckpointObject>();
            return cp;
        }).ToArray();
        // GameObject.Find sees only active objects, which the Place roots are; it needs the
        // HitCheckPoint object from the loop above, which then gets the checkpoint script.
        GameObject.Find("HitCheckPoint").GetComponent<ObjectHitController>().CheckpointScript = checkpoint;
        // The farthest object east, at x = 1500.
        Place("WorldEnd", 1500).AddComponent<MissionPlayerResetter>();
    }

    /// <summary>
    /// What the screen shows: the state, the active canvases and panels, and every visible text.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        text.AppendLine("State: " + GameManager.instance.CurrentState);
        // Any active object whose name contains Canvas or Panel is listed, so selectedVehiclePanel
        // and every canvas appear but DamageBarBase does not.
        var shown = UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => (t.name.Contains("Canvas") || t.name.Contains("Panel")) && t.gameObject.activeInHierarchy)
            .Select(t => t.name);
        text.AppendLine("Showing: " + string.Join(", ", shown));
        // Labels with empty text are skipped, such as the hidden feedback texts; legacy Text
        // labels come first, then TextMeshPro ones.
        foreach (var label in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
                text.AppendLine("  " + label.name + ": " + label.text);
        }
        foreach (var label in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
                text.AppendLine("  " + label.name + ": " + label.text);
        }
        return text.ToString();
    }

    /// <summary>
    /// Each manager gets its own slept root, so its Awake waits for the activation loop in Build.
    /// </summary>
    static T Manager<T>(string name) where T : Component
    {
        return Sleep(new GameObject(name)).AddComponent<T>();
    }

    /// <summary>
    /// Deactivates and records go, then returns it so calls can chain.
    /// </summary>
    static GameObject Sleep(GameObject go)
    {
        go.SetActive(false);
        Sleeping.Add(go);
        return go;
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        // false keeps the new object's local transform at identity, so it starts at its parent's
        // origin.
        go.transform.SetParent(parent, false);
        return go;
    }

    static Text UiText(Transform parent, string name, string value)
    {
        Text text = Child(parent, name).AddComponent<Text>();
        text.text = value;
        return text;
    }

    static T Asset<T>(string name) where T : UnityEngine.Object
    {
        // true lets Activator use a non-public constructor; the new asset is then named, such as
        // 2Stars.
        var asset = (T)Activator.CreateInstance(typeof(T), true);
        asset.name = name;
        return asset;
    }

    // Prefabs belong to no scene until they are instantiated.
    static Transform Prefabs()
    {
        // Created once per Build and cached in Named, so BuildManagers and BuildMissions share
        // this one root.
        if (!Named.ContainsKey("Prefabs")) Named["Prefabs"] = EngineHost.Prefab("Prefabs");
        return Named["Prefabs"].transform;
    }

    static GameObject Popup(Transform parent, string name)
    {
        // A popup is an empty object with one Text child named after it: WarningPopup holds
        // WarningPopupText.
        GameObject popup = Child(parent, name);
        UiText(popup.transform, name + "Text", "");
        return popup;
    }

    static GameObject Destination(Transform parent, string name)
    {
        // A trigger of the same 10 by 4 by 10 size as a mission's own box, carrying
        // FinalDestination.
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<FinalDestination>();
        return go;
    }

    // Sets every unset inspector reference to a new object named after its field, as the scene holds them.
    static void Fill(Component owner, Transform parent)
    {
        foreach (var field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // A field already holding a live object is kept, so values set earlier stay, such as
            // the two AudioSources; Unity's bool conversion counts a destroyed object as unset.
            if (field.GetValue(owner) is UnityEngine.Object set && set) continue;
            // A GameObject field gets a new child; a concrete component type from GameObject's own
            // assembly gets a child carrying that component; a concrete non-component
            // UnityEngine.Object such as a Material is created directly. Strings, numbers, arrays
            // and components from other assemblies are left as they are.
            if (type == typeof(GameObject))
                field.SetValue(owner, Child(parent, field.Name));
            else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
                field.SetValue(owner, Child(parent, field.Name).AddComponent(type));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                field.SetValue(owner, Activator.CreateInstance(type, true));
        }
    }
}
