/*
 * Plays through the menus, garage, store, settings, pause, refuel and test drive as a player
 * would. After each step it checks what is left in the GameManager's state and canvases, in
 * PlayerPrefsManager, and in shared objects such as SettingsManager, SoundManager, RCC_Settings
 * and LeanLocalization. Play.Start builds the game, and Play.Press presses a button picked by
 * canvas name and index. Play.Drive, Play.Goto and Play.Wait move the car and the clock. The steps
 * within a test depend on each other, since every assertion reads what the presses before it left
 * behind.
 */
using System;
using System.IO;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class MenuTests
{
    // First start saves the defaults and fills the Begin menu; a second start keeps what was saved.
    [Fact]
    public void Start_FirstRunDefaults_SecondStartKeepsProgress()
    {
        var gm = Play.Start();
        Assert.Equal(State.BeginState, gm.CurrentState);
        Assert.True(gm.beginStateCanvas.activeSelf);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(0));
        Assert.Equal(0, PlayerPrefsManager.GetSelectedVehicle());
        Assert.True(PlayerPrefsManager.IsSoundOn() && PlayerPrefsManager.IsMusicOn());
        Assert.Equal(0, PlayerPrefsManager.GetControlsIndex());
        // Sensitivity index 1 is the Normal step, which maps to 15 on the input mapper, as the
        // settings cycle below also shows.
        Assert.Equal(1, PlayerPrefsManager.GetSensitivity());
        Assert.Equal(15, VehicleInputMapper.instance.sensitiveOm);
        Assert.True(gm.vehicleArray[0].activeSelf);
        Assert.Equal(new[] { "0", "0", "0" }, new[] { gm.cashEarnedText[0].text, gm.starsEarnedText[0].text, gm.distanceTravelledText[0].text });
        Assert.Equal("1 / 3", gm.VehiclesUnlockedPauseStatsText.text);
        Assert.Equal("0 / 8", gm.MissionsCompletedPauseStatsText.text);
        Assert.Equal("0 / 0", gm.TreasurePauseStatsText.text);
        Assert.Equal("0 / 0", gm.SpecialPauseStatsText.text);
        Assert.True(SoundManager.instance.musicSource.isPlaying);
        Assert.Equal("Touch", SettingsManager.instance.controlsTypeButtonText.text);
        Assert.Equal("English", LeanLocalization.CurrentLanguage);

        // These presses change what the second start should bring back. Store buttons 6 and 3
        // leave 5000 cash and every vehicle unlocked. Settings button 1 sets Tilt controls and 7
        // turns music off. The language changer moves English to Chinese. Garage button 6 steps
        // from vehicle 0 to vehicle 2.
        Play.Press("BeginStateButton", 2);
        Play.Press("StoreStateButton", 6);
        Play.Press("StoreStateButton", 3);
        Play.Press("StoreStateButton", 0);
        Play.Press("BeginStateButton", 3);
        Play.Press("SettingStateButton", 1);
        Play.Press("SettingStateButton", 7);
        gm.languageChanger.ChangeCurrentLanguage();
        Play.Press("SettingStateButton", 0);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 6);
        Play.Press("GarageStateButton", 4);
        // Setting the language and mobile controller back before restarting means the Chinese and
        // Gyro seen after the restart can only have been read from the saved prefs.
        LeanLocalization.CurrentLanguage = "English";
        RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;

        // Restarting with keepPrefs must keep what was saved, which the cash, vehicle, controls,
        // music and language checks confirm.
        gm = Play.Start(keepPrefs: true);
        Assert.Equal("5000", gm.cashEarnedText[0].text);
        Assert.Equal("3 / 3", gm.VehiclesUnlockedPauseStatsText.text);
        Assert.Equal("Tilt", SettingsManager.instance.controlsTypeButtonText.text);
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Assert.Equal("Chinese", LeanLocalization.CurrentLanguage);
        Assert.True(gm.vehicleArray[2].activeSelf);
        Assert.False(gm.vehicleArray[0].activeSelf);
    }

    // The Begin menu's buttons lead to free roam, garage, store, settings and the two addresses.
    [Fact]
    public void BeginMenu_ButtonsOpenEachState()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 1);
        Assert.Equal(State.GarageState, gm.CurrentState);
        Assert.True(gm.garageStateCanvas.activeSelf && !gm.beginStateCanvas.activeSelf);
        Play.Press("GarageStateButton", 4);
        Play.Press("BeginStateButton", 2);
        Assert.Equal(State.StoreState, gm.CurrentState);
        Assert.True(gm.storeStateCanvas.activeSelf);
        Play.Press("StoreStateButton", 0);
        Play.Press("BeginStateButton", 3);
        Assert.Equal(State.SettingsState, gm.CurrentState);
        Assert.True(gm.settingsStateCanvas.activeSelf);
        Play.Press("SettingStateButton", 0);
        Assert.Equal(State.BeginState, gm.CurrentState);

        // Application.OpenURL writes its address to standard output here, so that output is
        // captured to check which addresses buttons 4 and 5 open.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play.Press("BeginStateButton", 4);
            Play.Press("BeginStateButton", 5);
        }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL: " + gm.shareURL, output.ToString());
        Assert.Contains("OpenURL: https://www.facebook.com/", output.ToString());

        Play.Press("BeginStateButton", 0);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Assert.True(gm.GamePlayStateCanvas.activeSelf && gm.missionParent.activeSelf);
        Play.Wait(1.5f);
        Assert.True(Play.Car.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal(RCC_Camera.CameraMode.TPS, UnityEngine.Object.FindObjectOfType<RCC_Camera>().cameraMode);
    }

    // The garage shows each car, buys one when cash covers its price, test drive panel, back and play.
    [Fact]
    public void Garage_ShowsBuysAndPlaysCars()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 1);
        // Button 5 steps from the selected car to vehicle 1, a locked car, so its price and the
        // new-vehicle panel show.
        Play.Press("GarageStateButton", 5);
        Assert.Equal("Falcon", gm.carNameText.text);
        Assert.Equal("5000", gm.GSPriceText.text);
        Assert.Equal(new[] { 0.7f, 0.6f, 0.7f, 0.6f, 0.4f, 0.2f }, new[] { gm.topSpeedStatsBar.fillAmount, gm.accelerationStatsBar.fillAmount,
            gm.handlingStatsBar.fillAmount, gm.brakesStatsBar.fillAmount, gm.mileageStatsBar.fillAmount, gm.toughnessStatsBar.fillAmount });
        Assert.True(gm.newVehiclePanel.activeSelf);
        Assert.True(gm.vehicleArray[1].activeSelf && !gm.vehicleArray[0].activeSelf);
        // With 0 cash, trying to buy the 5000 car sends the player to the store.
        Play.Press("GarageStateButton", 8);
        Assert.Equal(State.StoreState, gm.CurrentState);
        // Store button 7 must add 10000, since after buying the 5000 car below, 5000 is left.
        Play.Press("StoreStateButton", 7);
        Play.Press("StoreStateButton", 0);
        // Back returns to the garage, which shows Rookie again rather than Falcon, the car viewed
        // before.
        Assert.Equal(State.GarageState, gm.CurrentState);
        Assert.Equal("Rookie", gm.carNameText.text);
        // Button 6 steps the other way round the three cars: from Rookie to Titan, then on to
        // Falcon. The buy then unlocks and selects Falcon as vehicle 1.
        Play.Press("GarageStateButton", 6);
        Assert.Equal("Titan", gm.carNameText.text);
        Play.Press("GarageStateButton", 6);
        Play.Press("GarageStateButton", 8);
        Assert.Equal(State.GarageState, gm.CurrentState);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(1));
        Assert.Equal(1, PlayerPrefsManager.GetSelectedVehicle());
        Assert.Equal(5000, PlayerPrefsManager.GetCash());
        Assert.Equal("5000", gm.cashEarnedText[0].text);
        Assert.True(gm.selectedVehiclePanel.activeSelf && !gm.newVehiclePanel.activeSelf);
        // Button 1 opens the test drive panel, and 3 closes it without starting a drive.
        Play.Press("GarageStateButton", 1);
        Assert.True(gm.testDrivePanel.activeSelf);
        Play.Press("GarageStateButton", 3);
        Assert.False(gm.testDrivePanel.activeSelf);
        Play.Press("GarageStateButton", 4);
        Assert.Equal(State.BeginState, gm.CurrentState);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 5);
        Play.Press("GarageStateButton", 0);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Assert.Same(gm.vehicleArray[1], Play.Car);
        Assert.True(Play.Car.activeSelf);
        Play.Wait(1.5f);
        Assert.True(Play.Car.GetComponent<RCC_CarControllerV3>().engineRunning);
    }

    // The store's packs, unlocks, removals and rewarded video, and Back to where it was opened from.
    [Fact]
    public void Store_ButtonsGrantAndReturn()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 2);
        Play.Press("StoreStateButton", 6);
        Play.Press("StoreStateButton", 7);
        Play.Press("StoreStateButton", 8);
        // Buttons 6, 7 and 8 together add 30000; the garage test shows that 7 alone adds 10000.
        Assert.Equal(30000, PlayerPrefsManager.GetCash());
        Play.Press("StoreStateButton", 2);
        // Button 2, the rewarded video, adds 1000, and the shown cash follows.
        Assert.Equal(31000, PlayerPrefsManager.GetCash());
        Assert.Equal("31000", gm.cashEarnedText[0].text);
        Play.Press("StoreStateButton", 1);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(1) && PlayerPrefsManager.IsVehicleUnlocked(2));
        Assert.Equal("3 / 3", gm.VehiclesUnlockedPauseStatsText.text);
        Play.Press("StoreStateButton", 4);
        Play.Press("StoreStateButton", 5);
        Assert.True(PlayerPrefsManager.GetDamageRemoved() && PlayerPrefsManager.GetFuelRemovedStatus());
        Play.Press("StoreStateButton", 0);
        Assert.Equal(State.BeginState, gm.CurrentState);
        Play.Press("BeginStateButton", 1);
        // Garage button 7 opens the store, and Back then returns to the garage rather than the
        // Begin menu.
        Play.Press("GarageStateButton", 7);
        Assert.Equal(State.StoreState, gm.CurrentState);
        Play.Press("StoreStateButton", 0);
        Assert.Equal(State.GarageState, gm.CurrentState);
    }

    // The settings buttons cycle controls, graphics, sensitivity, sound and music; the pause menu's too.
    [Fact]
    public void Settings_ButtonsCycleAndSave()
    {
        var gm = Play.Start();
        var s = SettingsManager.instance;
        Play.Press("BeginStateButton", 3);
        var mobile = RCC_Settings.MobileController.TouchScreen;
        // Controls cycle from Touch to Tilt, to Button and back to Touch. The saved index equals
        // the mobile controller's offset from TouchScreen, so Tilt is TouchScreen plus 1, which
        // the pause checks below show is Gyro.
        foreach (var (name, index) in new[] { ("Tilt", 1), ("Button", 2), ("Touch", 0) })
        {
            Play.Press("SettingStateButton", 1);
            Assert.Equal((name, index, mobile + index), (s.controlsTypeButtonText.text, PlayerPrefsManager.GetControlsIndex(), RCC_Settings.Instance.mobileController));
        }
        var far = UnityEngine.Object.FindObjectOfType<CameraManager>()._mainCamera.GetComponent<Camera>();
        foreach (var (name, level) in new[] { ("Normal", 1), ("High", 2), ("Low", 0) })
        {
            Play.Press("SettingStateButton", 3);
            Assert.Equal((name, level, level), (s.graphicsTypeButtonText.text, QualitySettings.GetQualityLevel(), PlayerPrefsManager.GetGraphics()));
            // Worked values: Low gives a far clip of 100, Normal 200 and High 300, and only High
            // turns fog on.
            Assert.Equal((100f * (level + 1), level == 2), (far.farClipPlane, RenderSettings.fog));
        }
        foreach (var (name, om) in new[] { ("High", 30), ("Ultra", 50), ("Normal", 15) })
        {
            Play.Press("SettingStateButton", 4);
            // Sensitivity cycles from Normal to High, to Ultra and back. The input mapper gets 15,
            // 30 or 50, and RCC's button sensitivity gets 1, 2 or 3.
            Assert.Equal((name, om, om switch { 30 => 2, 50 => 3, _ => 1 }), (s.Sensitivityext.text, (int)VehicleInputMapper.instance.sensitiveOm, (int)RCC_Settings.Instance.UIButtonSensitivity));
        }
        // Settings button 6 toggles sound, muting the listener and swapping the icon on the text's
        // parent Image. Button 7 does the same for music.
        Play.Press("SettingStateButton", 6);
        Assert.Equal((0f, "Off"), (AudioListener.volume, s.SoundText.text));
        Assert.Same(s.SoundOff, s.SoundText.transform.parent.GetComponent<Image>().sprite);
        Assert.False(PlayerPrefsManager.IsSoundOn());
        Play.Press("SettingStateButton", 7);
        Assert.Equal("Off", s.musicText.text);
        Assert.Same(s.MusicOff, s.musicText.transform.parent.GetComponent<Image>().sprite);
        Assert.False(PlayerPrefsManager.IsMusicOn());
        Play.Press("SettingStateButton", 0);
        Assert.Equal(State.BeginState, gm.CurrentState);

        Play.Press("BeginStateButton", 0);
        // The pause menu's buttons change the same settings. Button 5 moves controls from Touch to
        // Tilt, 6 moves graphics from Low to Normal, and 7 and 8 turn sound and music back on.
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 5);
        Assert.Equal(("Tilt", RCC_Settings.MobileController.Gyro), (s.controlsTypeButtonText.text, RCC_Settings.Instance.mobileController));
        Play.Press("PauseGameStateButton", 6);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Play.Press("PauseGameStateButton", 7);
        Play.Press("PauseGameStateButton", 8);
        Assert.Equal(("On", "On", 1f), (s.SoundText.text, s.musicText.text, AudioListener.volume));
        Assert.Same(s.MusicOn, s.musicText.transform.parent.GetComponent<Image>().sprite);
        Assert.True(PlayerPrefsManager.IsSoundOn() && PlayerPrefsManager.IsMusicOn());
    }

    // SettingsSlider sets the quality level or RCC's button sensitivity from its Slider.
    [Fact]
    public void SettingsSlider_SetsQualityOrSensitivity()
    {
        Play.Empty();
        // Builds a Slider wired to a SettingsSlider the way a scene would. maxValue is 5, so the
        // values set below are not clamped to the default range of 0 to 1.
        Slider Make(SettingsSlider.SliderType type)
        {
            var go = new GameObject("Slider" + type);
            var slider = go.AddComponent<Slider>();
            var settings = go.AddComponent<SettingsSlider>();
            settings.CurrentSlider = type;
            slider.maxValue = 5;
            // ChangeSettings runs from the slider's onValueChanged, so it runs only when the
            // clamped value actually changes.
            slider.onValueChanged.AddListener(_ => settings.ChangeSettings());
            return slider;
        }
        Make(SettingsSlider.SliderType.Graphics).value = 3.4f;
        Make(SettingsSlider.SliderType.Sensitivity).value = 0.7f;
        // 3.4 reaches the quality setting as whole level 3, while 0.7 passes to RCC's button
        // sensitivity unchanged.
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(0.7f, RCC_Settings.Instance.UIButtonSensitivity);
    }

    // Free roam adds the distance and burns fuel each second; an empty tank leads to refuel.
    [Fact]
    public void Driving_AddsDistanceBurnsFuelAndRefuels()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 0);
        Play.Wait(1.5f);
        var specs = gm.VehicleSpecsInstance;
        Assert.Equal(0.5f, specs.currentFuelAmount);
        // At this speed, fuel drops 0.05 per second: from 0.5 to 0.4 over 2 s forward, then to
        // 0.35 after 1 s in reverse. The distance of 0.05 is 90 × 2 s / 3600.
        Play.Drive(90);
        Play.Wait(2);
        Assert.Equal(0.05f, PlayerPrefsManager.GetDistanceTravelled(), 4);
        Assert.Equal(0.4f, specs.currentFuelAmount, 4);
        Assert.Equal(0.4f, gm.fuelAmountNeedle.fillAmount, 4);
        Assert.True(Play.Car.transform.position.z > 40);
        Play.Drive(-90);
        Play.Wait(1);
        Assert.Equal(0.35f, specs.currentFuelAmount, 4);

        // Speed 1800 for 1 s empties the tank, and the refuel state opens with its done button
        // hidden until 1.2 s later.
        Play.Drive(1800);
        Play.Wait(1);
        Play.Drive(0);
        Assert.Equal(State.RefuelState, gm.CurrentState);
        Assert.True(gm.refuelCanvas.activeSelf);
        Assert.False(gm.refuelDoneButton.activeSelf);
        var tip = RandomTextChooser.Instance.AllTheTexts[0];
        Assert.Contains(tip.CurrentText.text, tip.TextOptions);
        Play.Wait(1.2f);
        Assert.True(gm.refuelDoneButton.activeSelf);
        // Gameplay button 1 finishes refuelling at 0.5 and restores time scale 1. Button 2 then
        // fills the tank to 1.
        Play.Press("GameplayStateButton", 1);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Assert.Equal(0.5f, specs.currentFuelAmount);
        Assert.False(gm.refuelCanvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Play.Press("GameplayStateButton", 2);
        Assert.Equal(1f, specs.currentFuelAmount);
    }

    // Pause from free roam, mission and test drive, with each pause button.
    [Fact]
    public void Pause_FromEachModeWithItsButtons()
    {
        var gm = Play.Start();
        Play.Press("BeginStateButton", 0);
        // Gameplay button 0 pauses. In free roam, the pause menu shows respawn but not abort, and
        // the time scale drops to 0.
        Play.Press("GameplayStateButton", 0);
        Assert.Equal(State.PauseFreeRoamState, gm.CurrentState);
        Assert.True(gm.pauseStateCanvas.activeSelf && gm.respawnButton.activeSelf && !gm.abortButton.activeSelf);
        Assert.Equal(("Free Roam", 0f), (gm.PauseHeaderText.text, Time.timeScale));
        // An application pause and resume does not unpause the game; the time scale stays 0.
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationPause(false);
        Assert.Equal(0f, Time.timeScale);
        Play.Press("PauseGameStateButton", 0);
        Assert.Equal((State.FreeRoamState, 1f), (gm.CurrentState, Time.timeScale));
        // Moving the car away first shows that pause button 10 respawns it at the origin and
        // resumes play.
        Play.Car.transform.position = new Vector3(40, 0, 300);
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 10);
        Assert.Equal((State.FreeRoamState, 1f), (gm.CurrentState, Time.timeScale));
        Assert.Equal(Vector3.zero, Play.Car.transform.position);
        Play.Press("GameplayStateButton", 0);
        // Pause button 9 opens settings, whose Back returns to the pause menu rather than the
        // Begin menu.
        Play.Press("PauseGameStateButton", 9);
        Assert.Equal(State.SettingsState, gm.CurrentState);
        Play.Press("SettingStateButton", 0);
        Assert.Equal(State.PauseFreeRoamState, gm.CurrentState);
        Play.Press("PauseGameStateButton", 3);
        Assert.Equal((State.BeginState, 1f), (gm.CurrentState, Time.timeScale));

        Play.Press("BeginStateButton", 0);
        Play.Wait(1.5f);
        Play.Goto("Mission0_ReachPoint");
        Play.Press("GameplayStateButton", 6);
        // Clearing repairNow before resuming shows that resuming a mission with button 0 does not
        // start a repair.
        Play.Car.GetComponent<RCC_CarControllerV3>().repairNow = false;
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 0);
        Assert.False(Play.Car.GetComponent<RCC_CarControllerV3>().repairNow);
        Play.Press("GameplayStateButton", 0);
        Assert.Equal(State.PauseMissionState, gm.CurrentState);
        Assert.True(gm.abortButton.activeSelf && gm.restartButton.activeSelf && !gm.respawnButton.activeSelf);
        Play.Press("PauseGameStateButton", 1);
        Assert.Equal((State.MissionState, 1f), (gm.CurrentState, Time.timeScale));
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 2);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        // Waiting 80 s after the abort checks that nothing from the aborted mission changes the
        // state later.
        Play.Wait(80);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);

        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 3);
        PlayerPrefsManager.ChangeCash(1000);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 2);
        // A test drive's pause menu hides the menu button, so abort, button 2, is the way back to
        // the Begin menu.
        Play.Press("GameplayStateButton", 0);
        Assert.Equal(State.PauseTestDriveState, gm.CurrentState);
        Assert.Equal("Test Drive", gm.PauseHeaderText.text);
        Assert.True(gm.abortButton.activeSelf && !gm.menuButton.activeSelf);
        Play.Press("PauseGameStateButton", 2);
        Assert.Equal((State.BeginState, 1f), (gm.CurrentState, Time.timeScale));
    }

    // A test drive counts its time down, shows time up at the limit, adds time (ad) and returns to the menu.
    [Fact]
    public void TestDrive_CountsDownAndEnds()
    {
        var gm = Play.Start();
        PlayerPrefsManager.ChangeCash(1000);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 5);
        Play.Press("GarageStateButton", 1);
        // Garage button 2 starts the test drive of vehicle 1 for 500, though that car stays
        // locked.
        Play.Press("GarageStateButton", 2);
        Assert.Equal(State.TestDriveState, gm.CurrentState);
        Assert.Equal(500, PlayerPrefsManager.GetCash());
        Assert.Same(gm.vehicleArray[1], Play.Car);
        Assert.True(gm.TimeLimitTextBase.activeSelf);
        Play.Wait(10.5f);
        // The limit starts at 120 s. After 10.5 s, both the text 1:50 and the bar at 110/120 show
        // 110 s left, not 109.5.
        Assert.Equal("1:50", gm.TimeLimitText.text);
        Assert.Equal(110f / 120f, gm.DamageBar.fillAmount, 4);
        Assert.False(gm.testDriveTimesUpPanel.activeSelf);
        Play.Wait(110);
        Assert.True(gm.testDriveTimesUpPanel.activeSelf);
        // Gameplay button 9 closes the time-up panel and gives more time. One second later the
        // clock reads 2:59, as if it restarted at 3:00.
        Play.Press("GameplayStateButton", 9);
        Assert.False(gm.testDriveTimesUpPanel.activeSelf);
        Play.Wait(1);
        Assert.Equal("2:59", gm.TimeLimitText.text);
        // Gameplay button 8 ends the drive, clears the time limit and puts back vehicle 0, the
        // selected car.
        Play.Press("GameplayStateButton", 8);
        Assert.Equal(State.BeginState, gm.CurrentState);
        Assert.False(gm.hasTimeLimit);
        Assert.Same(gm.vehicleArray[0], Play.Car);
        Assert.False(PlayerPrefsManager.IsVehicleUnlocked(1));
    }
}
