/*
 * Checks edge-case rules of the game's systems on the main scene that Play.Start builds from empty
 * PlayerPrefs. The rules covered are language indices that wrap, go negative or go out of range in
 * the language changer and LanguageManager, far clip per quality level and the delayed camera
 * mode, the arrow's level versus pitched turn, feedback colours and timers, music stopping, each
 * rewarded-ad type, and the analytics dictionary shared across events. Parallel test runs are off
 * for the assembly, so each test restarts the engine alone. LeanLocalization and CultureInfo are
 * process-wide, so tests that change them put them back in finally blocks.
 */
using System.Globalization;
using System.Linq;
using Lean.Localization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class SystemsRuleTests
{
    // ChangeLanguage: 9 wraps to 0 (English); a negative stored value counts up without changing the language; an unknown index keeps the language, is saved and hides every button.
    [Fact]
    public void ChangeLanguageWrapsAround()
    {
        try
        {
            // Start returns the GameManager, and its languageChanger moves both LeanLocalization
            // and the saved language index.
            var lang = Play.Start().languageChanger;
            // Index 9 is saved while the shown language is Italian, so the next step must wrap to
            // index 0: English, with 0 saved.
            PlayerPrefsManager.SetCurrentLanguage(9);
            LeanLocalization.CurrentLanguage = "Italian";
            lang.ChangeCurrentLanguage();
            Assert.Equal("English", LeanLocalization.CurrentLanguage);
            Assert.Equal(0, PlayerPrefsManager.GetCurrentLanguage());
            // Setting index 4 directly selects German, which the negative-index loop below must
            // leave in place.
            lang.ChangeCurrentLanguage(4);
            // Starting from -3, each call only counts the saved index up (-2, -1, 0) and keeps
            // German; even the call that lands on 0 does not change the language.
            PlayerPrefsManager.SetCurrentLanguage(-3);
            for (int saved = -2; saved <= 0; saved++)
            {
                lang.ChangeCurrentLanguage();
                Assert.Equal(saved, PlayerPrefsManager.GetCurrentLanguage());
                Assert.Equal("German", LeanLocalization.CurrentLanguage);
            }
            // From the saved 0 the next call reaches index 1, Chinese, as in the forward cycle.
            lang.ChangeCurrentLanguage();
            Assert.Equal("Chinese", LeanLocalization.CurrentLanguage);
            // Index 10 is past the ten languages and -1 is below them; neither changes the shown
            // language, yet -1 is saved as given.
            lang.ChangeCurrentLanguage(10);
            lang.ChangeCurrentLanguage(-1);
            Assert.Equal("Chinese", LeanLocalization.CurrentLanguage);
            Assert.Equal(-1, PlayerPrefsManager.GetCurrentLanguage());
            // With an index that matches no language, every language button is inactive.
            Assert.All(lang.languageButtonText, t => Assert.False(t.gameObject.activeSelf));
        }
        finally
        {
            // The language setting outlives the engine reset, so it goes back to English for the
            // tests that follow.
            LeanLocalization.CurrentLanguage = "English";
        }
    }

    // LanguageManager: index 4 wraps to 0 (en-US); an index past its five cultures changes nothing and stays saved.
    [Fact]
    public void LanguageManagerWrapsItsFiveCultures()
    {
        // The three culture settings are process-wide; they are kept here and restored in finally
        // so that later tests see the same cultures.
        CultureInfo culture = CultureInfo.CurrentCulture, ui = CultureInfo.CurrentUICulture, def = CultureInfo.DefaultThreadCurrentCulture;
        try
        {
            Play.Start();
            var lm = LanguageManager.instance;
            // IndexReturner reads the saved index and ChangeCulturalLanguage applies it; a saved 4
            // is expected to wrap, giving en-US and a saved 0.
            PlayerPrefsManager.SetCurrentLanguage(4);
            lm.IndexReturner();
            lm.ChangeCulturalLanguage();
            Assert.Equal("en-US", CultureInfo.CurrentCulture.Name);
            Assert.Equal(0, PlayerPrefsManager.GetCurrentLanguage());
            // Index 7 lies past the five cultures: the culture stays en-US from the step above and
            // 7 stays saved, so nothing is applied and nothing is corrected.
            PlayerPrefsManager.SetCurrentLanguage(7);
            lm.IndexReturner();
            lm.ChangeCulturalLanguage();
            Assert.Equal("en-US", CultureInfo.CurrentCulture.Name);
            Assert.Equal(7, PlayerPrefsManager.GetCurrentLanguage());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = ui;
            CultureInfo.DefaultThreadCurrentCulture = def;
        }
    }

    // CameraManager: quality 0-3 give a far clip of 100-400 on both cameras, other levels keep it; ChangeCamera shows the main camera at once, the mode after the delay.
    [Fact]
    public void CameraFarClipAndChangeDelay()
    {
        Play.Start();
        var cams = Object.FindObjectOfType<CameraManager>();
        Camera main = cams._mainCamera.GetComponent<Camera>(), cut = cams._cutsceneCamera.GetComponent<Camera>();
        // Levels 0-3 expect 100, 200, 300 and 400. Levels 4 and 5 set nothing, so they keep the
        // 400 from level 3's pass; Math.Min(level + 1, 4) encodes this, and it only holds because
        // the loop runs in rising order.
        foreach (int level in new[] { 0, 1, 2, 3, 4, 5 })
        {
            QualitySettings.SetQualityLevel(level);
            cams.ChangeCameraViewAmount();
            Assert.Equal(100 * System.Math.Min(level + 1, 4), main.farClipPlane);
            Assert.Equal(main.farClipPlane, cut.farClipPlane);
        }
        // The main camera is switched off first, so the check shows that ChangeCamera turns it on
        // at once rather than after the delay.
        cams._mainCamera.SetActive(false);
        cams.ChangeCamera(1, RCC_Camera.CameraMode.TPS);
        Assert.True(cams._mainCamera.activeSelf);
        // The mode is still CINEMATIC at 0.9 s and TPS at 1.1 s, so the requested mode arrives
        // after about one second.
        Play.Wait(0.9f);
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, cams._rcc_camera.cameraMode);
        Play.Wait(0.2f);
        Assert.Equal(RCC_Camera.CameraMode.TPS, cams._rcc_camera.cameraMode);
    }

    // RotateTowardsDestination: the smooth turn stays level for a raised target, the turn at once pitches up to it; no target, no turn.
    [Fact]
    public void ArrowTurnLevelOrPitched()
    {
        var gm = Play.Start();
        var nav = gm.DestinationLookAtObject;
        // With no Target the arrow must not turn, so its rotation stays identity.
        Play.Wait(0.1f);
        Assert.Equal(Quaternion.identity, nav.transform.rotation);
        // Yaw 90 faces +x. The pitch 315 is 45° upward, the angle to a target that is as high
        // above the arrow as it is far away.
        nav.Target = new GameObject("Raised").transform;
        nav.Target.position = new Vector3(10, 10, 0);
        // After 3 s the smooth turn has settled on the yaw but has kept x at 0, so the smooth path
        // stays level.
        Play.Wait(3);
        Assert.Equal(90, nav.transform.eulerAngles.y, 1);
        Assert.Equal(0, nav.transform.eulerAngles.x, 1);
        // With smooth off, one 0.02 s step turns the arrow straight at the raised target, pitch
        // included.
        nav.smooth = false;
        Play.Wait(0.02f);
        Assert.Equal(90, nav.transform.eulerAngles.y, 1);
        Assert.Equal(315, nav.transform.eulerAngles.x, 1);
        // ArrowLookAt is rolled by the negated yaw: -90 reads as 270.
        Assert.Equal(270, gm.ArrowLookAt.transform.eulerAngles.z, 1);
    }

    // FeedbackManager: colour by type (a type with no colour keeps the last), normal text hidden after 2 s, small after 3 s, the first timer hides a later message; a popup for each type.
    [Fact]
    public void FeedbackColourTimingAndPopups()
    {
        Play.Start();
        var fb = FeedbackManager.Instance;
        var types = new[] { FeedbackManager.FeedbackType.Normal, FeedbackManager.FeedbackType.Reward, FeedbackManager.FeedbackType.Penalty };
        // Normal, Reward and Penalty take GradientLooks 0, 1 and 2 in that order.
        for (int i = 0; i < 3; i++)
        {
            fb.FeedbackSystem(types[i], "x");
            Assert.Equal(fb.GradientLooks[i], fb.CanvasText.color);
        }
        // Warning gets no gradient here, so the text keeps the Penalty colour from the call
        // before.
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Warning, "x");
        Assert.Equal(fb.GradientLooks[2], fb.CanvasText.color);
        // Waiting 3.5 s lets every earlier timer run out, so the timing checks start clean.
        Play.Wait(3.5f);
        // A is shown at t=0 and B at t=1. The text is still shown at 1.9 and hidden at 2.1, two
        // seconds after A, so B's own timer does not keep it up.
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Normal, "A");
        fb.SmallTextFeedback(FeedbackManager.FeedbackType.Normal, "s");
        Play.Wait(1);
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "B");
        Play.Wait(0.9f);
        Assert.True(fb.CanvasText.gameObject.activeSelf);
        Play.Wait(0.2f);
        Assert.False(fb.CanvasText.gameObject.activeSelf);
        // The small text from t=0 is shown at 2.9 and hidden at 3.1, so it lasts three seconds.
        Play.Wait(0.8f);
        Assert.True(fb.SmallText.gameObject.activeSelf);
        Play.Wait(0.2f);
        Assert.False(fb.SmallText.gameObject.activeSelf);
        foreach (var type in new[] { "Warning", "Notification", "Unlock" })
        {
            // The overload with a third argument creates a popup whose clone is named after the
            // type; the message text sits under it.
            fb.FeedbackSystem((FeedbackManager.FeedbackType)System.Enum.Parse(typeof(FeedbackManager.FeedbackType), type), type + "!", null);
            Assert.Equal(type + "Popup(Clone)", Object.FindObjectsOfType<Text>().Single(t => t.text == type + "!").transform.parent.name);
        }
        // Normal creates no popup, so no Text object holds the message.
        fb.FeedbackSystem(FeedbackManager.FeedbackType.Normal, "None", null);
        Assert.DoesNotContain(Object.FindObjectsOfType<Text>(), t => t.text == "None");
    }

    // SoundManager.PlayMusic: off, or no music clip, stops the music.
    [Fact]
    public void MusicStopsWhenOffOrMissing()
    {
        Play.Start();
        var s = SoundManager.instance;
        // Music plays only when it is on and a clip is set; with BGMusic cleared, a request for
        // music stops the source instead of playing on.
        s.PlayMusic(false);
        Assert.False(s.musicSource.isPlaying);
        s.PlayMusic(true);
        Assert.True(s.musicSource.isPlaying);
        s.BGMusic = null;
        s.PlayMusic(true);
        Assert.False(s.musicSource.isPlaying);
    }

    // AdsManager.OnRewardGranted: each button's reward type reaches its success method (fuel, repair, time, the mission's double reward as coins, the double-reward type).
    [Fact]
    public void RewardedAdGrantsEachType()
    {
        var gm = Play.Start();
        var car = gm.VehicleSpecsInstance;
        // Begin button 0 starts free roam.
        Play.Press("BeginStateButton", 0);
        // Almost no fuel and a speed of 50 empty the tank within 1.5 s, which moves the game to
        // RefuelState.
        car.currentFuelAmount = 0.001f;
        Play.Drive(50);
        Play.Wait(1.5f);
        Assert.Equal(GameManager.GameState.RefuelState, gm.CurrentState);
        // Gameplay button 2 is the fuel reward: a full tank (1), back to free roam and the refuel
        // canvas hidden.
        Play.Press("GameplayStateButton", 2);
        Assert.Equal(1, car.GetFuelAmount());
        Assert.Equal(GameManager.GameState.FreeRoamState, gm.CurrentState);
        Assert.False(gm.refuelCanvas.activeSelf);

        // With the car stopped, each trip onto the traffic car and back counts one hit, and
        // damageThreshold trips reach DamageState.
        Play.Drive(0);
        for (int i = 0; i < car.damageThreshold; i++)
        {
            Play.Goto("TrafficCar");
            Play.Goto("VehicleStartingPosition");
        }
        Assert.Equal(GameManager.GameState.DamageState, gm.CurrentState);
        // Button 4 is the repair reward: back to free roam with timeScale at 1.
        Play.Press("GameplayStateButton", 4);
        Assert.Equal(GameManager.GameState.FreeRoamState, gm.CurrentState);
        Assert.Equal(1, Time.timeScale);

        // Through pause, the menu, the store and the garage buttons, a test drive starts; waiting
        // 121 s runs its time out and brings up the times-up panel.
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 3);
        Play.Press("BeginStateButton", 2);
        Play.Press("StoreStateButton", 6);
        Play.Press("StoreStateButton", 0);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 1);
        Play.Press("GarageStateButton", 2);
        Play.Wait(121);
        Assert.True(gm.testDriveTimesUpPanel.activeSelf);
        // Button 9 is the time reward: it hides the panel and moves timeSinceStart back to about
        // -59, which the range -60..-58 allows.
        Play.Press("GameplayStateButton", 9);
        Assert.False(gm.testDriveTimesUpPanel.activeSelf);
        Assert.InRange(gm.timeSinceStart, -60, -58);
        Play.Press("GameplayStateButton", 8);

        // The mission is started with button 6. Its 8.5 s opening passes first, then 8 s at 130
        // km/h complete it.
        Play.Press("BeginStateButton", 0);
        Play.Goto("Mission5_Speed");
        Play.Press("GameplayStateButton", 6);
        Play.Wait(8.5f);
        Play.Drive(130);
        Play.Wait(8);
        Assert.Equal(GameManager.GameState.MissionCompleteState, gm.CurrentState);
        int cash = PlayerPrefsManager.GetCash();
        // Button 15 is the mission's double reward: it adds 1400 coins once and keeps 1400 in
        // RewardedCoins.
        Play.Press("GameplayStateButton", 15);
        Assert.Equal(cash + 1400, PlayerPrefsManager.GetCash());
        Assert.Equal(1400, AdsManager.instance.RewardedCoins);
        Assert.True(gm.MissionDoubleRewardButton.activeSelf);
        // A DoubleReward ad called directly only hides the button; the cash stays where button 15
        // left it.
        AdsManager.instance.RewardedAd(0, AdsManager.RewardType.DoubleReward);
        Assert.False(gm.MissionDoubleRewardButton.activeSelf);
        Assert.Equal(cash + 1400, PlayerPrefsManager.GetCash());
    }

    // CustomAnalytics: a failed mission reports 0 stars; every event carries the keys of the earlier ones.
    [Fact]
    public void AnalyticsSharesOneDictionary()
    {
        Play.Start();
        // Clearing the list makes events 0 and 1 the two raised below.
        Analytics.Events.Clear();
        // The 3 stars given are reported as 0 because the mission failed. The ad event that comes
        // after still holds Mission Number and Completed, so both events fill one shared
        // dictionary.
        CustomAnalytics.Instance.OnMissionEnd(2, false, 3);
        CustomAnalytics.Instance.OnAdCall("UnityAds", false);
        var end = Analytics.Events[0].values;
        Assert.Equal(false, end["Completed"]);
        Assert.Equal(0, end["Stars Earned "]);
        var ad = Analytics.Events[1].values;
        Assert.Equal(false, ad["Got Called"]);
        Assert.Equal(2, ad["Mission Number "]);
        Assert.Equal(false, ad["Completed"]);
    }
}
