/*
 * Runs the game's world and UI scripts through long scenarios, most of them on the main scene.
 * Each scenario's later checks depend on the state its earlier steps leave, such as the game state
 * reached by button presses. The scenarios cover hud texts and needles, car trigger events and
 * reset points, paint and alteration panels, scene loading, chasing AI and honking traffic,
 * DOTween-driven movers and small tool scripts. Box, Place and Anim build triggers, move the car
 * and let physics report, and set up animations that only play when a test starts them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// A 4×4×4 box, a trigger unless told otherwise, so the car placed inside it raises trigger
    /// events.
    /// </summary>
    static GameObject Box(string name, Vector3 at, bool trigger = true)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        go.GetComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The 0.1 s wait lets physics report enter and exit before the next check.
    /// </summary>
    static void Place(Vector3 at)
    {
        Play.Car.transform.position = at;
        Play.Wait(0.1f);
    }

    /// <summary>
    /// With a linear ease and no autoplay, the values after a given wait can be worked out, and the
    /// test decides when the animation plays.
    /// </summary>
    static DOTweenAnimation Anim(GameObject go, DOTweenAnimationType type, Vector3 end, float duration = 1)
    {
        var a = go.AddComponent<DOTweenAnimation>();
        a.animationType = type;
        a.endValueV3 = end;
        a.duration = duration;
        a.easeType = Ease.Linear;
        a.autoPlay = false;
        return a;
    }

    // Speed, needles and indicators, best scores, stage swaps, tips, mission stars and visuals, huds.
    [Fact]
    public void Hud_ShowsSpeedScoresStarsAndVisuals()
    {
        // The prefs are written in an empty engine and kept by Start, so the scene reads a drift
        // best of 420 and 2 stars for mission 0.
        Play.Empty();
        PlayerPrefsManager.SetScore(420, "Drifting");
        PlayerPrefsManager.MissionComplete(0);
        PlayerPrefsManager.AwardStarsForLevel(0, 2);
        var gm = Play.Start(keepPrefs: true);
        Assert.Equal("2", gm.starsEarnedText[0].text);
        var ui = UIManager.Instance;
        Assert.Equal(("420", "0", "0"), (ui.Drift.text, ui.Airtime.text, ui.HighSpeed.text));
        // The drift pulse is made a scale to 2. TweenScore plays it for Drifting and ignores an
        // unknown name, and after 1.1 s the scale is 2.
        var pulse = ui.Drift.GetComponent<DOTweenAnimation>();
        pulse.animationType = DOTweenAnimationType.Scale;
        pulse.endValueV3 = Vector3.one * 2;
        ui.TweenScore("Drifting");
        ui.TweenScore("Unknown");
        Play.Wait(1.1f);
        Assert.Equal(2f, ui.Drift.transform.localScale.x, 3);

        Play.Press("BeginStateButton", 0);
        Play.Wait(1.5f);
        var rcc = Play.Car.GetComponent<RCC_CarControllerV3>();
        var speed = new GameObject("SpeedGUI").AddComponent<SpeedGUI>();
        speed.speedText = new GameObject("SpeedText").AddComponent<TextMeshProUGUI>();
        var dash = Play.Car.AddComponent<CarDashboardObjects>();
        dash.KMHNeedle = new GameObject("KMHNeedle");
        dash.RPMNeedle = new GameObject("RPMNeedle");
        dash.LeftIndicatorImage = new GameObject("Left");
        dash.RightIndicatorImage = new GameObject("Right");
        foreach (var light in new[] { dash.LeftIndicatorImage, dash.RightIndicatorImage })
        {
            Anim(light, DOTweenAnimationType.Scale, Vector3.one * 2).loops = -1;
        }
        // 59.9 km/h shows as "59", so the speed text truncates.
        rcc.speed = 59.9f;
        rcc.engineRPM = 3000;
        Play.Wait(0.1f);
        Assert.Equal("59", speed.speedText.text);
        // The first needle call leaves z at 0; after the second, the KMH needle reads -59.9, and
        // the RPM needle shows 300, that is -60° for 3000 rpm.
        dash.KMHNeedleRotation();
        Assert.Equal(0f, dash.KMHNeedle.transform.eulerAngles.z);
        dash.KMHNeedleRotation();
        dash.RPMNeedleRotation();
        Assert.Equal(360f - 59.9f, dash.KMHNeedle.transform.eulerAngles.z, 2);
        Assert.Equal(300f, dash.RPMNeedle.transform.eulerAngles.z, 2);
        // After 0.5 s both lights are halfway through a 1 s scale to 2, at 1.5.
        // LeftIndicator(false) puts the left one back to 1, while the right keeps its 1.5.
        dash.DoubleIndicator(true);
        Play.Wait(0.5f);
        dash.LeftIndicator(false);
        Assert.Equal((1f, 1.5f), (dash.LeftIndicatorImage.transform.localScale.x, (float)Math.Round(dash.RightIndicatorImage.transform.localScale.x, 2)));
        rcc.speed = 0;

        // Horn is saved as 1 before the components exist; Build creates them with their fields
        // already set before they start.
        PlayerPrefs.SetInt("Horn", 1);
        var sprites = new[] { new Sprite(), new Sprite() };
        MultiStageButton stageButton = null;
        MultiStageText stageText = null;
        EngineHost.Build(() =>
        {
            stageButton = new GameObject("StageButton").AddComponent<MultiStageButton>();
            stageButton.gameObject.AddComponent<Image>();
            stageButton.isUsingPlayerPrefs = true;
            stageButton.playerPrefsKey = "Horn";
            stageButton.spriteList = sprites;
            stageText = new GameObject("StageText").AddComponent<MultiStageText>();
            stageText.gameObject.AddComponent<Text>();
            stageText.stringList = new[] { "Off", "On" };
        });
        // The saved stage 1 gives sprite 1, while the text, which reads no prefs, shows stage 0;
        // one swap each moves them to sprite 0 and "On".
        Assert.Same(sprites[1], stageButton.GetComponent<Image>().sprite);
        Assert.Equal("Off", stageText.GetComponent<Text>().text);
        stageButton.SpriteSwap();
        stageText.SpriteSwap();
        Assert.Same(sprites[0], stageButton.GetComponent<Image>().sprite);
        Assert.Equal("On", stageText.GetComponent<Text>().text);

        // After ChangeTexts the emptied tip holds one of its own options.
        var tip = RandomTextChooser.Instance.AllTheTexts[0];
        tip.CurrentText.text = "";
        RandomTextChooser.Instance.ChangeTexts();
        Assert.Contains(tip.CurrentText.text, tip.TextOptions);

        // In free roam, entering the treasure shows the glow and leaving it hides the glow again.
        var treasure = Box("Treasure", new Vector3(0, 0, -100)).AddComponent<TreasureVisuals>();
        treasure.VisualsGameObject = new GameObject("Glow");
        Play.Wait(0.1f);
        Assert.False(treasure.VisualsGameObject.activeSelf);
        Place(treasure.transform.position);
        Assert.True(treasure.VisualsGameObject.activeSelf);
        Place(new Vector3(0, 0, -150));
        Assert.False(treasure.VisualsGameObject.activeSelf);

        var ray = new GameObject("Ray").AddComponent<bl_RayHelper>();
        ray.transform.position = new Vector3(0, 50, 0);
        // A solid box in front of the ray is shown, and is no longer shown once moved to z=60.
        var label = Box("Label", new Vector3(0, 50, 20), false).AddComponent<bl_Hud>();
        Play.Wait(0.1f);
        Assert.True(label.shown);
        label.transform.position = new Vector3(0, 50, 60);
        Play.Wait(0.1f);
        Assert.False(label.shown);
        var spawner = new GameObject("Spawner").AddComponent<bl_InstantiateHud>();
        spawner.Hud = new[] { label.gameObject };
        spawner.Point = spawner.transform;
        // Holding F for 0.1 s clones the label once: there are two huds, and the clone sits
        // between heights 1 and 299.
        Input.SetKey(KeyCode.F, true);
        Play.Wait(0.1f);
        Input.SetKey(KeyCode.F, false);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<bl_Hud>().Length);
        Assert.InRange(GameObject.Find("Label(Clone)").transform.position.y, 1, 299);

        // Mission 0 shows the sprite for its 2 earned stars and its name, and its glow stays off
        // until the car arrives.
        var visuals = GameObject.Find("Mission0_ReachPoint").AddComponent<MissionVisuals>();
        visuals.StarSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        visuals.StarSpriteRenderer = new GameObject("Stars").AddComponent<SpriteRenderer>();
        visuals._textMesh = new GameObject("Name").AddComponent<TextMeshPro>();
        visuals.VisualsGameObject = new GameObject("MissionGlow");
        Play.Wait(0.1f);
        Assert.False(visuals.VisualsGameObject.activeSelf);
        Assert.Same(visuals.StarSprites[2], visuals.StarSpriteRenderer.sprite);
        Assert.Equal("Harbour Run", visuals._textMesh.text);
        // The car arrives facing yaw 90: the mission stars image shows 2, the name turns to 90 and
        // the glow appears.
        Play.Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Play.Goto("Mission0_ReachPoint");
        Assert.Same(gm.missionStars.StarsSprites[2], gm.missionStars.GetComponent<Image>().sprite);
        Assert.Equal(90f, visuals._textMesh.transform.eulerAngles.y, 2);
        Assert.True(visuals.VisualsGameObject.activeSelf);
        // Gameplay button 7 and moving away from the point hide the glow.
        Play.Press("GameplayStateButton", 7);
        Place(new Vector3(0, 0, -150));
        Assert.False(visuals.VisualsGameObject.activeSelf);

        // Through pause, the menu and garage buttons 5 and 2, another test drive starts, and
        // SpeedGUI follows the new car, showing 80.
        PlayerPrefsManager.ChangeCash(1000);
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 3);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 5);
        Play.Press("GarageStateButton", 2);
        Play.Drive(80);
        Play.Wait(0.1f);
        Assert.Equal("80", speed.speedText.text);
    }

    // CarTriggerEvent's four events; VehicleScore; VehicleSpecs' free-roam reset, stop, release and reset point.
    [Fact]
    public void CarEvents_FireAndResetsPlaceTheCar()
    {
        Play.Start();
        Play.Press("BeginStateButton", 0);
        Play.Wait(1.5f);
        var car = Play.Car;
        var rcc = car.GetComponent<RCC_CarControllerV3>();
        var body = car.GetComponent<Rigidbody>();
        var fired = new List<string>();
        var gate = Box("Gate", new Vector3(0, 0, -100)).AddComponent<CarTriggerEvent>();
        gate.RequiredSpeed = 100;
        gate.NormalEnter.AddListener(() => fired.Add("normal"));
        gate.Drifting.AddListener(() => fired.Add("drift"));
        gate.HighSpeed.AddListener(() => fired.Add("speed"));
        gate.Airtime.AddListener(() => fired.Add("air"));
        var score = car.AddComponent<VehicleScore>();
        // The five passes give normal, then drift, then drift at 120 (drift wins over speed), then
        // speed at 120 in the air (speed wins over air), then air at 50. RequiredSpeed 100
        // separates the two speeds.
        foreach (var (kmh, drift, air) in new[] { (0f, false, false), (0f, true, false), (120f, true, false), (120f, false, true), (50f, false, true) })
        {
            Place(new Vector3(0, 0, -150));
            (rcc.speed, rcc.driftingNow, rcc.airborneNow) = (kmh, drift, air);
            Place(gate.transform.position);
        }
        Assert.Equal(new[] { "normal", "drift", "drift", "speed", "air" }, fired);
        // VehicleScore takes DriftManager.Instance as its score manager.
        Assert.Same(DriftManager.Instance, score._scoreManager);

        (rcc.speed, rcc.driftingNow, rcc.airborneNow) = (0, true, false);
        car.transform.position = new Vector3(0, 0, -150);
        car.transform.rotation = Quaternion.Euler(20, 90, 30);
        Play.Press("GameplayStateButton", 16);
        Assert.Equal(30f, car.transform.eulerAngles.z, 2);
        // Without drifting, the reset levels the pitch and roll to 0, keeps yaw 90, sets the
        // height to 0.78 and stops the body.
        rcc.driftingNow = false;
        body.velocity = Vector3.one;
        Play.Press("GameplayStateButton", 16);
        Assert.Equal((0f, 90f, 0f), (car.transform.eulerAngles.x, (float)Math.Round(car.transform.eulerAngles.y, 3), car.transform.eulerAngles.z));
        Assert.Equal(0.78f, car.transform.position.y, 4);
        Assert.Equal(Vector3.zero, body.velocity);

        car.transform.rotation = Quaternion.identity;
        Play.Goto("Mission0_ReachPoint");
        rcc.speed = 30;
        // Starting a mission makes the body kinematic and zeroes the speed until the 8.5 s start
        // is over.
        Play.Press("GameplayStateButton", 6);
        Assert.True(body.isKinematic);
        Assert.Equal(0f, rcc.speed);
        Play.Wait(8.5f);
        Assert.False(body.isKinematic);
        // During the mission the same reset moves the car to (-200,0,50) at yaw 0, stops it and
        // keeps physics on.
        car.transform.position = new Vector3(-205, 0, 70);
        car.transform.rotation = Quaternion.Euler(0, 45, 0);
        body.velocity = Vector3.one;
        Play.Press("GameplayStateButton", 16);
        Assert.Equal(new Vector3(-200, 0, 50), car.transform.position);
        Assert.Equal(0f, car.transform.eulerAngles.y, 3);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.False(body.isKinematic);
    }

    // The paint buttons: a random colour with its candy tint, the fixed pair, the texture cycle; the alteration panels.
    [Fact]
    public void Paint_ButtonsRecolourTheCarAndPanelsSwitch()
    {
        var gm = Play.Start();
        var specs = gm.VehicleSpecsInstance;
        Material paint = specs.materials;
        // Each button gets a PaintColorChanger set to random or to the fixed red and blue pair.
        Button Painter(bool random)
        {
            var button = new GameObject("PaintButton").AddComponent<Button>();
            var changer = button.gameObject.AddComponent<PaintColorChanger>();
            (changer.RandomationBoolean, changer.MainColor, changer.CandyColor) = (random, Color.red, Color.blue);
            return button;
        }
        Button random = Painter(true), pair = Painter(false);
        // One frame lets the new components start before any click.
        Play.Wait(0.1f);
        // A random colour has full saturation and value. Its candy tint has full saturation, value
        // 0.58 and a hue 0.16 below; the difference is taken modulo 1 so a wrap past red still
        // compares.
        random.onClick.Invoke();
        Color.RGBToHSV(paint.GetColor("_Color"), out float h, out float s, out float v);
        Color.RGBToHSV(paint.GetColor("_CandyColor"), out float ch, out float cs, out float cv);
        Assert.Equal((1f, 1f, 1f), ((float)Math.Round(s, 3), (float)Math.Round(v, 3), (float)Math.Round(cs, 3)));
        Assert.Equal(0.58f, cv, 3);
        Assert.Equal(0.16f, (h - ch + 1) % 1, 3);
        pair.onClick.Invoke();
        Assert.Equal((Color.red, Color.blue), (paint.GetColor("_Color"), paint.GetColor("_CandyColor")));

        // With a paint override, clicks step through the textures instead (1, 2, then 0), and the
        // colours stay the pair set before.
        specs.HasPaintOverride = true;
        var textures = specs.gameObject.AddComponent<PaintOverride>();
        textures.CarMat = paint;
        textures.DiffuseText = new[] { new Texture(), new Texture(), new Texture() };
        var seen = new List<Texture>();
        for (int i = 0; i < 3; i++)
        {
            random.onClick.Invoke();
            seen.Add(paint.GetTexture("_MainTex"));
        }
        Assert.Equal(new[] { textures.DiffuseText[1], textures.DiffuseText[2], textures.DiffuseText[0] }, seen);
        Assert.Equal((Color.red, Color.blue), (paint.GetColor("_Color"), paint.GetColor("_CandyColor")));

        var alteration = new GameObject("AlterationManager").AddComponent<AlterationManager>();
        (alteration.paintObj, alteration.spoilerObj, alteration.engineObj) = (new GameObject("Paint"), new GameObject("Spoiler"), new GameObject("Engine"));
        // A second AlterationManager is removed, so instance stays the first one.
        var second = new GameObject("SecondAlteration").AddComponent<AlterationManager>();
        Play.Wait(0.1f);
        Assert.Same(alteration, AlterationManager.instance);
        Assert.True(second == null);
        bool[] Panels() => new[] { alteration.paintObj.activeSelf, alteration.spoilerObj.activeSelf, alteration.engineObj.activeSelf };
        // Each call shows only its own panel; AlterationState and PaintAlteration both leave only
        // paint shown.
        alteration.SpoilerAlteration();
        Assert.Equal(new[] { false, true, false }, Panels());
        alteration.EngineAlteration();
        Assert.Equal(new[] { false, false, true }, Panels());
        alteration.AlterationState();
        Assert.Equal(new[] { true, false, false }, Panels());
        alteration.EngineAlteration();
        alteration.PaintAlteration();
        Assert.Equal(new[] { true, false, false }, Panels());
    }

    // GameInitiate and ScreenChanger load the next scene; LoadingScript loads two scenes with its progress, then
    // PlayLevel; NeededObjectsLoad keeps the other scene's objects and unloads it.
    [Fact]
    public void SceneLoading_MovesThroughTheScenes()
    {
        Play.Empty();
        // Scene 1 holds an exit trigger at the origin and a Player at z=10, scene 2 a road, and
        // scene 3 a NeededObjectsLoad aimed at scene 0.
        EngineHost.RegisterScene(1, "Garage", () =>
        {
            Box("Exit", Vector3.zero).AddComponent<ScreenChanger>();
            Box("Player", new Vector3(0, 0, 10), false).tag = "Player";
        });
        EngineHost.RegisterScene(2, "World", () => new GameObject("Road"));
        EngineHost.RegisterScene(3, "Needed", () => new GameObject("Needed").AddComponent<NeededObjectsLoad>().LevelToLoad = 0);
        var start = new GameObject("Start").AddComponent<GameInitiate>();
        start.LoadingScreen = new GameObject("LoadingScreen");
        start.LoadingScreen.SetActive(false);
        // StartGame shows the loading screen at once and has scene 1 active by the next step.
        start.StartGame();
        Assert.True(start.LoadingScreen.activeSelf);
        Play.Wait(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        var player = GameObject.Find("Player");
        // Moving the player into the exit loads scene 2, and the player goes with scene 1.
        player.transform.position = Vector3.zero;
        Play.Wait(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(player == null);

        var loader = new GameObject("Loader").AddComponent<LoadingScript>();
        // The loader outlives the loads, so its UI can be read throughout.
        UnityEngine.Object.DontDestroyOnLoad(loader.gameObject);
        T Part<T>(string name) where T : Component
        {
            var part = new GameObject(name);
            part.transform.SetParent(loader.transform);
            return part.AddComponent<T>();
        }
        loader.loadingScreenBG = Part<Image>("LoadingBG").gameObject;
        loader.progBar = Part<Slider>("ProgBar");
        loader.loadingText = Part<Text>("LoadingText");
        loader.loadingImage = Part<Image>("LoadingImage");
        loader.textIndicator = Part<Text>("TextIndicator");
        loader.LoadingDoneGameObject = Part<Image>("LoadingDone").gameObject;
        foreach (var go in new[] { loader.loadingScreenBG, loader.progBar.gameObject, loader.loadingText.gameObject, loader.LoadingDoneGameObject }) go.SetActive(false);
        Play.Wait(0.02f);
        // The loading image, left active, is hidden after the loader's first frame.
        Assert.False(loader.loadingImage.gameObject.activeSelf);
        loader.StartGame();
        Assert.True(loader.loadingScreenBG.activeSelf && loader.progBar.gameObject.activeSelf && loader.loadingText.gameObject.activeSelf && loader.loadingImage.gameObject.activeSelf);
        var shown = new List<(float, string)>();
        // The screen is sampled every 0.02 s; Distinct keeps each change once. The text rises to
        // 95% while the fill reaches 1, and then the done object shows.
        for (int i = 0; i < 100; i++)
        {
            Play.Wait(0.02f);
            shown.Add((loader.loadingImage.fillAmount, loader.loadingText.text));
        }
        Assert.Equal(new[] { (0f, ""), (0f, "Loading  0%"), (0.225f, "Loading  22%"), (0.5f, "Loading  45%"), (0.5f, "Loading  50%"), (0.725f, "Loading  72%"), (1f, "Loading  95%") }, shown.Distinct());
        Assert.True(loader.LoadingDoneGameObject.activeSelf);
        // Only Needed is left loaded, and Road now belongs to it, so its objects were kept before
        // the other scene was unloaded.
        loader.PlayLevel();
        Assert.Equal(1, SceneManager.sceneCount);
        Assert.Equal("Needed", SceneManager.GetSceneAt(0).name);
        Assert.Equal("Needed", GameObject.Find("Road").scene.name);
    }

    // AIChaseCar chases the selected car after 3 s; TrafficNoRot stops its AI and honks at most once in 3 s; a mission's AI car chases.
    [Fact]
    public void Ai_ChasesAfterThreeSecondsAndTrafficHonksOnce()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 0);
        var chaser = new GameObject("Chaser").AddComponent<RCC_AICarController>();
        // AIChaseCar enables the disabled chaser between 2.9 and 3.1 s and sets it to chase
        // vehicleArray[0].
        chaser.enabled = false;
        chaser.gameObject.AddComponent<AIChaseCar>().AiCarController = chaser;
        Play.Wait(2.9f);
        Assert.False(chaser.enabled);
        Play.Wait(0.2f);
        Assert.True(chaser.enabled);
        Assert.Equal(RCC_AICarController.AIType.ChaseTarget, chaser._AIType);
        Assert.Same(gm.vehicleArray[0].transform, chaser.targetChase);

        var traffic = Box("Traffic", new Vector3(0, 0, -100)).AddComponent<TrafficNoRot>();
        var horn = traffic.gameObject.AddComponent<AudioSource>();
        traffic.AI = new GameObject("TrafficAI").transform;
        traffic.horn = new AudioClip();
        Play.Wait(0.1f);
        // With the car in front, the traffic AI is switched off and one honk plays; leaving turns
        // the AI back on.
        Place(traffic.transform.position);
        Assert.True(traffic.isSomethingFront);
        Assert.False(traffic.AI.gameObject.activeSelf);
        Assert.Equal(1, horn.PlayCount);
        Place(new Vector3(0, 0, -150));
        Assert.True(traffic.AI.gameObject.activeSelf && !traffic.isSomethingFront);
        // Coming back within 3 s gives no second honk, but after a 3 s wait it honks again.
        Place(traffic.transform.position);
        Assert.Equal(1, horn.PlayCount);
        Place(new Vector3(0, 0, -150));
        Play.Wait(3);
        Place(traffic.transform.position);
        Assert.Equal(2, horn.PlayCount);

        // A mission's AI car chases the player's car.
        Play.Goto("Mission2_DistanceToObject");
        Play.Press("GameplayStateButton", 6);
        var missionAi = GameObject.Find("AICarPrefab(Clone)").GetComponent<RCC_AICarController>();
        Assert.Equal(RCC_AICarController.AIType.ChaseTarget, missionAi._AIType);
        Assert.Same(Play.Car.transform, missionAi.targetChase);
    }

    // Paths, Sequences, Follow, the custom plugin, TweenEmission, the wiper, ExtraObjRemover and the spawn events move their targets.
    [Fact]
    public void Tweens_MoveTheirTargets()
    {
        Play.Empty();
        var path = new GameObject("Paths").AddComponent<Paths>();
        path.target = new GameObject("PathTarget").transform;
        var cube = new GameObject("Cube");
        cube.AddComponent<MeshRenderer>().material = new Material(new Shader());
        cube.AddComponent<Sequences>().cube = cube.transform;
        var target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        var follower = new GameObject("Follower").AddComponent<Follow>();
        follower.target = target;
        var brain = new GameObject("Brain").AddComponent<CustomPluginExampleBrain>();
        brain.txtCustomRange = new GameObject("Range").AddComponent<Text>();
        var glow = new GameObject("Glow").AddComponent<TweenEmission>();
        glow.ThisMaterial = new Material(new Shader());
        var wiper = new GameObject("Wiper");
        var sweep = Anim(wiper, DOTweenAnimationType.Rotate, new Vector3(0, 0, 90), 10);
        sweep.autoPlay = true;
        var visual = wiper.AddComponent<DOTweenVisualManager>();
        (visual.onEnableBehaviour, visual.onDisableBehaviour) = (OnEnableBehaviour.Play, OnDisableBehaviour.Rewind);
        wiper.AddComponent<WindsheildWiper>().DowDoTweenVisualManager = visual;
        var remover = new GameObject("Remover").AddComponent<ExtraObjRemover>();
        remover.ObjectsToRemove = new[] { new GameObject("Extra1"), new GameObject("Extra2") };
        remover.theFade = Anim(remover.gameObject, DOTweenAnimationType.Fade, Vector3.zero);
        remover.gameObject.AddComponent<Image>();
        var mover = new GameObject("Mover");
        var route = mover.AddComponent<DOTweenPath>();
        (route.duration, route.autoPlay, route.autoKill, route.easeType) = (1, false, false, Ease.Linear);
        route.wps.Add(new Vector3(0, 0, 10));
        Anim(mover, DOTweenAnimationType.Scale, Vector3.one * 2).autoKill = false;
        mover.AddComponent<wayPointEvent>();
        var spinner = new GameObject("Spinner").AddComponent<rotThis>();
        Anim(spinner.gameObject, DOTweenAnimationType.Rotate, new Vector3(0, 90, 0));

        Play.Wait(0.9f);
        Assert.Equal(0f, cube.transform.position.x);
        // After 0.9 s Follow is at about 4.5 of 10, and by 2.02 s it is at 10.
        Assert.Equal(4.5f, follower.transform.position.x, 0.15f);
        Play.Wait(1.12f);
        // The custom plugin's range is printed as its two values on two lines.
        Assert.Equal("10\n55", brain.txtCustomRange.text);
        Assert.Equal(10f, follower.transform.position.x, 0.001f);
        Vector3 onPath = path.target.position;
        Assert.True(onPath.z > 1 && onPath.y == 0);
        Assert.Equal(0f, glow.ThisMaterial.GetColor("_EmissionColor").r, 0.05f);
        // The wiper's rotation to 90 over 10 s, linear, reads about 18° at 2.02 s; at 3.52 s it is
        // back between 2 and 7.
        Assert.Equal(18f, wiper.transform.eulerAngles.z, 0.5f);
        target.position = new Vector3(10, 0, 10);
        Play.Wait(1);
        Assert.Equal(5f, follower.transform.position.z, 0.2f);
        // The emission's red is near 0 at 2.02 s and near 0.5 at 3.02 s.
        Assert.Equal(0.5f, glow.ThisMaterial.GetColor("_EmissionColor").r, 0.05f);
        Play.Wait(0.5f);
        Assert.InRange(wiper.transform.eulerAngles.z, 2f, 7f);
        Play.Wait(1.5f);
        // At 5.02 s the cube is at x 6 with no blue left, and by 6.02 s the path target is back
        // where it was at 2.02 s.
        Assert.Equal(6f, cube.transform.position.x, 0.05f);
        Assert.Equal(0f, cube.GetComponent<Renderer>().material.color.b, 0.05f);
        Play.Wait(1);
        Assert.Equal(0f, Vector3.Distance(onPath, path.target.position), 0.01f);

        // CallDestroyer hides the extra objects, and the fade brings the image's alpha to 0.
        remover.CallDestroyer();
        Assert.DoesNotContain(remover.ObjectsToRemove, o => o.activeSelf);
        // EventCaller(true) plays the listeners forward: the mover reaches (0,0,10) at scale 2 and
        // the spinner turns to 90.
        spinner.EventCaller(true);
        Play.Wait(1.1f);
        Assert.Equal(0f, remover.GetComponent<Image>().color.a);
        Assert.Equal(new Vector3(0, 0, 10), mover.transform.position);
        Assert.Equal(2f, mover.transform.localScale.x, 3);
        Assert.Equal(90f, spinner.transform.eulerAngles.y, 2);
        // EventCaller(false) plays them back: the mover returns home at scale 1, while the spinner
        // keeps 90.
        spinner.EventCaller(false);
        Play.Wait(1.1f);
        Assert.Equal(Vector3.zero, mover.transform.position);
        Assert.Equal(1f, mover.transform.localScale.x, 0.001f);
        Assert.Equal(90f, spinner.transform.eulerAngles.y, 2);

        // Destroyed listeners are left out, and EventsAndDelegates raises the spawn after 5 s.
        UnityEngine.Object.Destroy(mover);
        // With the earlier listeners destroyed, the new spinner still turns to 90 once
        // EventsAndDelegates raises the spawn after 5 s; 6.2 s covers that plus the 1 s tween.
        UnityEngine.Object.Destroy(spinner.gameObject);
        var next = new GameObject("Next").AddComponent<rotThis>();
        Anim(next.gameObject, DOTweenAnimationType.Rotate, new Vector3(0, 90, 0));
        new GameObject("Events").AddComponent<EventsAndDelegates>();
        Play.Wait(6.2f);
        Assert.Equal(90f, next.transform.eulerAngles.y, 2);
    }

    // DragTarget follows the mouse, TestingNewScripts runs ImageFill's countdown, SomeClass acts on its enum.
    [Fact]
    public void Tools_DragCountDownAndEnumAction()
    {
        Play.Empty();
        var cam = new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        var block = Box("Block", new Vector3(0, 0, 10), false);
        block.AddComponent<DragTarget>();
        var fill = new GameObject("Fill").AddComponent<ImageFill>();
        fill.image = new GameObject("FillImage").AddComponent<Image>();
        new GameObject("Tester").AddComponent<TestingNewScripts>();
        Play.Wait(0.02f);
        // The mouse is pressed at (650,360) and dragged to (750,400); the block ends at screen
        // (740,400) and keeps depth 10.
        Input.mousePosition = new Vector3(650, 360, 0);
        Input.SetMouseButton(0, true);
        Play.Wait(0.02f);
        Input.mousePosition = new Vector3(750, 400, 0);
        Play.Wait(0.02f);
        Input.SetMouseButton(0, false);
        Vector3 seen = cam.WorldToScreenPoint(block.transform.position);
        Assert.Equal((740f, 400f, 10f), ((float)Math.Round(seen.x, 2), (float)Math.Round(seen.y, 2), (float)Math.Round(seen.z, 2)));
        // TestingNewScripts runs the ImageFill countdown: the fill is near 0.5 at about 1 s and 0
        // by about 2 s.
        Play.Wait(0.96f);
        Assert.Equal(0.5f, fill.image.fillAmount, 1);
        Play.Wait(1.1f);
        Assert.Equal(0f, fill.image.fillAmount);

        var some = new GameObject("Some").AddComponent<SomeClass>();
        var button = some.gameObject.AddComponent<Button>();
        int choice = 0;
        // The button passes the current choice; 0 logs WORKS, and 1 and 7 write nothing to the
        // error stream.
        button.onClick.AddListener(() => some.SomeMethod(choice));
        var log = new StringWriter();
        TextWriter err = Console.Error;
        Console.SetError(log);
        try
        {
            button.onClick.Invoke();
            Assert.Contains("WORKS", log.ToString());
            log.GetStringBuilder().Clear();
            choice = 1;
            button.onClick.Invoke();
            choice = 7;
            button.onClick.Invoke();
        }
        finally { Console.SetError(err); }
        Assert.Equal("", log.ToString());
    }
}
