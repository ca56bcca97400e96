/*
 * Plays the main scene through Play's button presses and time steps and checks the ordinary
 * behaviour of each system. It covers camera modes, cutscene switching and both shake helpers, the
 * destination arrow, feedback texts and popups, sound settings kept across a restart, the language
 * and culture cycles, ad flags and rewards, and analytics events. Restarts with keepPrefs show
 * what survives in PlayerPrefs. Settings that are process-wide are saved or reset in finally
 * blocks: listener volume, cultures, localization and Console.Error.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Lean.Localization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class SystemsTests
{
    // Cinematic at the menu, third person when driving, cutscene camera, far clip, CinematicCam, both shakes.
    [Fact]
    public void CameraFollowsTheGameAndShakes()
    {
        var gm = Play.Start();
        var cams = Object.FindObjectOfType<CameraManager>();
        var rcc = cams._rcc_camera;
        // At the menu the camera is CINEMATIC, and both cameras share a far clip of 300.
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, rcc.cameraMode);
        Assert.Equal(300, cams._mainCamera.GetComponent<Camera>().farClipPlane);
        Assert.Equal(300, cams._cutsceneCamera.GetComponent<Camera>().farClipPlane);
        // Entering free roam switches to third person within 0.2 s.
        Play.Press("BeginStateButton", 0);
        Play.Wait(0.2f);
        Assert.Equal(RCC_Camera.CameraMode.TPS, rcc.cameraMode);
        // CinematicCam(1) shows the cinematic mode for about a second: it is still CINEMATIC at
        // 0.5 s and back to TPS by 1.1 s.
        cams.CinematicCam(1);
        Play.Wait(0.5f);
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, rcc.cameraMode);
        Play.Wait(0.6f);
        Assert.Equal(RCC_Camera.CameraMode.TPS, rcc.cameraMode);
        // Mission 7 plays its cutscene on the cutscene camera with the main camera off; button 14
        // skips it and swaps the cameras back.
        Play.Goto("Mission7_ReachPoint");
        Play.Press("GameplayStateButton", 6);
        var cutscene = gm.missionArray[7].GetComponent<Mission>().CutSceneObject;
        Assert.True(cams._cutsceneCamera.activeSelf && !cams._mainCamera.activeSelf && cutscene.isPlaying);
        Play.Press("GameplayStateButton", 14);
        Assert.True(cams._mainCamera.activeSelf && !cams._cutsceneCamera.activeSelf && cutscene.skipped);

        // The ScriptableObject passes its ShakeMagnitude to the shared CameraShaker, so one call
        // records one shake of magnitude 4.
        var shaker = ScriptableObject.CreateInstance<CameraShakerSO>();
        shaker.ShakeMagnitude = 4;
        shaker.ShakeCamera();
        Assert.Equal(1, EZCameraShake.CameraShaker.Instance.shakeCount);
        Assert.Equal(4, EZCameraShake.CameraShaker.Instance.lastMagnitude);
        // ShakeCameraDoTween moves its camera by itself: within 60 steps of 0.02 s the camera
        // leaves (0,3,-8), and 2.2 s later it is back exactly there.
        var cam = new GameObject("ShakeCam").AddComponent<Camera>();
        cam.gameObject.AddComponent<ShakeCameraDoTween>().camera = cam;
        Vector3 origin = cam.transform.position = new Vector3(0, 3, -8);
        bool moved = false;
        for (int i = 0; i < 60 && !moved; i++)
        {
            EngineHost.Step(0.02f);
            moved = cam.transform.position != origin;
        }
        Assert.True(moved);
        Play.Wait(2.2f);
        Assert.Equal(origin, cam.transform.position);
    }

    // The arrow turns smoothly towards a mission's destination, at once when not smooth, rolled by the negated yaw.
    [Fact]
    public void ArrowTurnsTowardsTheDestination()
    {
        var gm = Play.Start();
        var nav = gm.DestinationLookAtObject;
        Play.Press("BeginStateButton", 0);
        Play.Goto("Mission0_ReachPoint");
        Play.Press("GameplayStateButton", 6);
        // Unity's yaw is atan2(x, z), so the direction (-200, 300) gives about -33.7°, which reads
        // as 326.3.
        float yaw = (float)(System.Math.Atan2(-200, 300) * 180 / System.Math.PI) + 360;
        // Just after the start the smooth turn has not arrived: the yaw is still above the target,
        // between 5° past it and 359.9.
        Assert.InRange(nav.transform.eulerAngles.y, yaw + 5, 359.9f);
        Play.Wait(3);
        Assert.Equal(yaw, nav.transform.eulerAngles.y, 1);
        // The arrow rolls by the negated yaw: 360 - 326.3 gives 33.7.
        Assert.Equal(360 - yaw, gm.ArrowLookAt.transform.eulerAngles.z, 1);
        // With smooth off and the mission object itself as target, one 0.02 s step turns the arrow
        // to yaw 270, and the roll becomes 90.
        nav.smooth = false;
        nav.Target = gm.missionArray[0].transform;
        Play.Wait(0.02f);
        Assert.Equal(270, nav.transform.eulerAngles.y, 1);
        Assert.Equal(90, gm.ArrowLookAt.transform.eulerAngles.z, 1);
    }

    // Timed coloured texts, the continuous text and a popup with a stat.
    [Fact]
    public void FeedbackShowsTextsAndPopups()
    {
        var gm = Play.Start();
        var fb = FeedbackManager.Instance;
        // A penalty shows red on the canvas text, while the small text is white for Normal.
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Penalty, "Crash");
        fb.SmallTextFeedback(FeedbackManager.FeedbackType.Normal, "1 / 5");
        Assert.True(fb.CanvasText.gameObject.activeSelf && fb.SmallText.gameObject.activeSelf);
        Assert.Equal("Crash", fb.CanvasText.text);
        Assert.Equal("1 / 5", fb.SmallText.text);
        Assert.Equal((Color.red, Color.white), (fb.CanvasText.color, fb.SmallText.color));
        // After 3.2 s both texts are hidden, since their timers are 2 s and 3 s.
        Play.Wait(3.2f);
        Assert.False(fb.CanvasText.gameObject.activeSelf || fb.SmallText.gameObject.activeSelf);
        // The continuous text stays up past both timers and is still shown after 5 s.
        fb.ContinuosFeedBack("Keep going");
        Play.Wait(5);
        Assert.True(fb.CanvasText.gameObject.activeSelf);
        Assert.Equal("Keep going", fb.CanvasText.text);
        // With a stat Text given, the popup reads "+", the stat's text, a space and the message:
        // "+50 Coins".
        var stat = new GameObject("Stat").AddComponent<Text>();
        stat.text = "50";
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Coins", stat);
        var shown = Object.FindObjectsOfType<Text>().Single(t => t.text == "+50 Coins");
        Assert.Equal("RewardPopup(Clone)", shown.transform.parent.name);
    }

    // Clicks, effects and music follow the sound and music settings, also on the next start.
    [Fact]
    public void SoundFollowsTheSettings()
    {
        try
        {
            Play.Start();
            var s = SoundManager.instance;
            // Music starts at scene start, looping BGMusic.
            Assert.True(s.musicSource.isPlaying && s.musicSource.loop);
            Assert.Same(s.BGMusic, s.musicSource.clip);
            // A menu press plays ButtonClickSound on efxSource.
            Play.Press("BeginStateButton", 3);
            Assert.Same(s.ButtonClickSound, s.efxSource.LastPlayed);
            // RandomizeSfx plays one of the given clips at a pitch between lowPitchRange and
            // highPitchRange.
            s.RandomizeSfx(s.WinningSound, s.LosingSound);
            Assert.Contains(s.efxSource.LastPlayed, new[] { s.WinningSound, s.LosingSound });
            Assert.InRange(s.efxSource.pitch, s.lowPitchRange, s.highPitchRange);
            Play.Press("SettingStateButton", 6);
            // The play count taken after setting button 6 does not grow through button 7's press
            // and two direct plays, so effects are silent by then.
            int played = s.efxSource.PlayCount;
            Play.Press("SettingStateButton", 7);
            s.PlaySingle(s.TreasureSound);
            s.RandomizeSfx(s.WinningSound);
            Assert.Equal(played, s.efxSource.PlayCount);
            // The volume is forced to 1 before a restart that keeps PlayerPrefs, so the 0 seen
            // afterwards, and the stopped music, must come from the saved settings.
            AudioListener.volume = 1;
            Play.Start(keepPrefs: true);
            Assert.Equal(0, AudioListener.volume);
            Assert.False(SoundManager.instance.musicSource.isPlaying);
        }
        finally
        {
            // Listener volume is process-wide, so it goes back to 1 whatever this test left.
            AudioListener.volume = 1;
        }
    }

    // The ten languages cycle and are saved, one is set by index, cultures cycle, the saved one returns.
    [Fact]
    public void LanguagesCycleAndAreSaved()
    {
        // The cultures are process-wide; they are kept and restored in finally.
        CultureInfo culture = CultureInfo.CurrentCulture, ui = CultureInfo.CurrentUICulture, def = CultureInfo.DefaultThreadCurrentCulture;
        try
        {
            var lang = Play.Start().languageChanger;
            Assert.Equal("English", LeanLocalization.CurrentLanguage);
            // From English at 0, call i saves (i + 1) % 10, so the tenth call wraps back to
            // English with 0 saved.
            string[] names = { "Chinese", "Spanish", "Arabic", "German", "Korean", "French", "Russian", "Japanese", "Italian", "English" };
            for (int i = 0; i < 10; i++)
            {
                lang.ChangeCurrentLanguage();
                Assert.Equal(names[i], LeanLocalization.CurrentLanguage);
                Assert.Equal((i + 1) % 10, PlayerPrefsManager.GetCurrentLanguage());
            }
            // Index 6 is French and is saved as given.
            lang.ChangeCurrentLanguage(6);
            Assert.Equal("French", LeanLocalization.CurrentLanguage);
            Assert.Equal(6, PlayerPrefsManager.GetCurrentLanguage());
            string[] cultures = { "hi-IN", "es-ES", "fr-FR", "zh-CN", "ar-EG", "en-US" };
            // From the saved 6, each call moves the index on modulo 6: (6 + 1) % 6 = 1, then 2 …
            // 5, then 0. The culture goes from hi-IN to en-US, the language follows the same index
            // (1 Chinese … 0 English), and only the new index's button stays active.
            for (int i = 0; i < 6; i++)
            {
                lang.ChangeLanguageFunction();
                Assert.Equal(cultures[i], CultureInfo.CurrentCulture.Name);
                Assert.Equal(cultures[i], CultureInfo.CurrentUICulture.Name);
                Assert.Equal(i < 5 ? names[i] : "English", LeanLocalization.CurrentLanguage);
                Assert.Equal((i + 1) % 6, PlayerPrefsManager.GetCurrentLanguage());
                Assert.Equal(new[] { lang.languageButtonText[(i + 1) % 6] }, lang.languageButtonText.Where(t => t.gameObject.activeSelf));
            }
            // After one more language step, LanguageManager reads the saved index back; the test
            // expects fr-FR with 2 saved.
            lang.ChangeCurrentLanguage();
            LanguageManager.instance.IndexReturner();
            LanguageManager.instance.ChangeCulturalLanguage();
            Assert.Equal("fr-FR", CultureInfo.CurrentCulture.Name);
            Assert.Equal(2, PlayerPrefsManager.GetCurrentLanguage());
            // A restart that keeps PlayerPrefs brings back Spanish, the language at index 2, and
            // only button 2 is active.
            var again = Play.Start(keepPrefs: true).languageChanger;
            Assert.Equal("Spanish", LeanLocalization.CurrentLanguage);
            Assert.Equal(new[] { again.languageButtonText[2] }, again.languageButtonText.Where(t => t.gameObject.activeSelf));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = ui;
            CultureInfo.DefaultThreadCurrentCulture = def;
            LeanLocalization.CurrentLanguage = "English";
        }
    }

    // Flags at Start, INT on pause and mission failure, the store's rewarded coins, DEMO's rewarded video.
    [Fact]
    public void AdsShowAndReward()
    {
        var gm = Play.Start();
        // Play.Start cleared PlayerPrefs, so the scene's own start-up must have written both flags
        // as 0; -1 would mean a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("adss_clear", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("adss_rewardVideo", -1));
        // Store button 2 is a rewarded video for coins: cash goes from 0 to 1000, the first cash
        // text shows it, the video flag becomes 1 and the feedback reads Success.
        Play.Press("BeginStateButton", 2);
        Play.Press("StoreStateButton", 2);
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Assert.Equal("1000", gm.cashEarnedText[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("adss_rewardVideo"));
        Assert.Equal("Success", FeedbackManager.Instance.CanvasText.text);
        Play.Press("StoreStateButton", 0);
        Play.Press("BeginStateButton", 0);
        // Console.Error is swapped for a StringWriter to catch the ad line logged on pause, and
        // put back in finally even if the press throws.
        var log = System.Console.Error;
        var output = new StringWriter();
        System.Console.SetError(output);
        try { Play.Press("GameplayStateButton", 0); }
        finally { System.Console.SetError(log); }
        Assert.Contains("Ad shown: defaultZone", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("adss_clear"));
        Play.Press("PauseGameStateButton", 0);
        // The flag is reset to 0, so the 1 seen after the failure shows that the failure itself
        // shows the ad.
        PlayerPrefs.SetInt("adss_clear", 0);
        Play.Goto("Mission1_StayPoint");
        Play.Press("GameplayStateButton", 6);
        // After the 8.5 s start, 7 s at 200 km/h end the mission as failed.
        Play.Wait(8.5f);
        Play.Drive(200);
        Play.Wait(7);
        Assert.Equal(GameManager.GameState.MissionFailState, gm.CurrentState);
        Assert.Equal(1, PlayerPrefs.GetInt("adss_clear"));
        Play.Press("GameplayStateButton", 13);
        // DEMO runs a rewarded video that refuels: fuel goes from 0.1 to 1 and the game returns to
        // free roam.
        gm.VehicleSpecsInstance.currentFuelAmount = 0.1f;
        AdsManager.instance.DEMO();
        Assert.Equal(1, gm.VehicleSpecsInstance.GetFuelAmount());
        Assert.Equal(GameManager.GameState.FreeRoamState, gm.CurrentState);
    }

    // Mission start, mission end and ad call events with their values.
    [Fact]
    public void AnalyticsSendsEvents()
    {
        Play.Start();
        // The list is cleared after start, so only this mission's events are counted.
        Analytics.Events.Clear();
        Play.Press("BeginStateButton", 0);
        Play.Goto("Mission5_Speed");
        Play.Press("GameplayStateButton", 6);
        Play.Wait(8.5f);
        // One second at 130 km/h after the start gives exactly MissionStart and then MissionEnd,
        // both for mission 5.
        Play.Drive(130);
        Play.Wait(1);
        Assert.Equal(new[] { "MissionStart", "MissionEnd" }, Analytics.Events.Select(e => e.name));
        Assert.Equal(5, Analytics.Events[0].values["Mission Number "]);
        var end = Analytics.Events[1].values;
        Assert.Equal(5, end["Mission Number "]);
        Assert.Equal(true, end["Completed"]);
        // The completed mission reports 3 stars.
        Assert.Equal(3, end["Stars Earned "]);
        // A direct ad call adds a third event with the company name and the called flag.
        CustomAnalytics.Instance.OnAdCall("UnityAds", true);
        Assert.Equal("AdsCalled", Analytics.Events[2].name);
        Assert.Equal("UnityAds", Analytics.Events[2].values["Ad Company "]);
        Assert.Equal(true, Analytics.Events[2].values["Got Called"]);
    }
}
