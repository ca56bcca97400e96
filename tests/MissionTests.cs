/*
 * Provides the helpers both test classes share and checks the mission flow end to end: statement,
 * accept or reject, start sequence, success and failure with their rewards and saves, cutscenes,
 * the special mission scripts, pickups, checkpoints and car damage. Accept builds on FreeRoam,
 * which calls Play.Start and leaves the begin screen; it then drives into a mission object, taps
 * Accept and waits 8.1 s until the start sequence is over. M reads the Mission component from
 * missionArray by index, so the mission numbers used in these tests are positions in that array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Btn = GameManager.GamePlayStateButtons;
using MS = Mission.MissionState;
using State = GameManager.GameState;

public class MissionTests
{
    internal static Mission M(int i) => Play.Game.missionArray[i].GetComponent<Mission>();

    /// <summary>
    /// The button enum's integer value is passed as the index among the GameplayStateButton
    /// buttons, so the enum order must match that index.
    /// </summary>
    internal static void Tap(Btn button) => Play.Press("GameplayStateButton", (int)button);

    internal static void FreeRoam()
    {
        Play.Start();
        Play.Press("BeginStateButton", 0);
        Play.Wait(1.5f);
    }

    internal static Mission Accept(int i)
    {
        FreeRoam();
        // Driving onto the mission object by its name shows the statement that AcceptMission
        // answers.
        Play.Goto(Play.Game.missionArray[i].name);
        Tap(Btn.AcceptMission);
        // Mission_StatementRejectAccept_SuccessPaysAndSaves shows the start sequence still running
        // at 7.8 s and over by 8.1 s.
        Play.Wait(8.1f);
        return M(i);
    }

    internal static void Reach()
    {
        Play.Car.transform.position = Play.Game.DestinationLookAtObject.Target.position;
        Play.Wait(0.1f);
    }

    internal static void Crash(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // After each contact the car is moved to a fixed far point, so the next Goto is a new
            // hit; Crash(n) therefore stands for n hits in every damage count.
            Play.Goto("TrafficCar");
            Play.Car.transform.position = new Vector3(750, 0, 0);
            Play.Wait(0.1f);
        }
    }

    // The statement shown on driving in, Reject closes it, Accept runs the start sequence and the objective; success pays and saves.
    [Fact]
    public void Mission_StatementRejectAccept_SuccessPaysAndSaves()
    {
        FreeRoam();
        var gm = Play.Game;
        Assert.True(M(3).checkDamage);
        // Mission 3 allows three hits, which is the limit behind the 2/3 damage bar in
        // Failures_AtTheirLimits.
        Assert.Equal(3f, M(3).maxDamage);
        Play.Goto("Mission1_StayPoint");
        Assert.True(gm.MissionStatementCanvas.activeSelf);
        Assert.Equal(new[] { "Parking Pro", "Stay 3 s in the parking spot", "800", "Don't pass 150 km/h", "0Stars" },
            new[] { gm.missionName.text, gm.missionObjective.text, gm.missionCash.text, gm.missionFailure.text, gm.missionStars.GetComponent<Image>().sprite.name });
        // The statement slows time to 0.2, and Reject restores it to 1.
        Assert.Equal(0.2f, Time.timeScale);
        Tap(Btn.RejectMission);
        Assert.False(gm.MissionStatementCanvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);

        Play.Goto("Mission0_ReachPoint");
        Tap(Btn.AcceptMission);
        var m = M(0);
        Assert.Equal(State.MissionState, gm.CurrentState);
        Assert.True(gm.MissionStartSequenceCanvas.activeSelf);
        Assert.Equal("Reach the harbour", gm.ObjectiveTextStart.text);
        // Accept moves the car to the starting position at once, before the start sequence runs.
        Assert.Equal(m.MissionStartingPosition.position, Play.Car.transform.position);
        Play.Wait(7.8f);
        Assert.Equal(MS.MissionWaitToStart, m.CurrentMissionState);
        Play.Wait(0.3f);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Assert.False(gm.MissionStartSequenceCanvas.activeSelf);
        Reach();
        // The 3-star canvas and sprite appear as soon as the target is reached, before the end
        // sequence is waited out.
        Assert.True(gm.MissionEndSuccessSequenceCanvas.activeSelf);
        Assert.True(gm._3StarsCanvas.activeSelf);
        Assert.Equal("3Stars", gm.missionStars.GetComponent<Image>().sprite.name);
        Play.Wait(6.1f);
        Assert.Equal(State.MissionCompleteState, gm.CurrentState);
        Assert.True(gm.missionCompleteCanvas.activeSelf);
        // The saved values are checked after the 6.1 s end sequence; with only one mission done,
        // the total stars equal its 3.
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Assert.True(PlayerPrefsManager.IsMissionCompleted(0));
        Assert.Equal(3, PlayerPrefsManager.GetStarsForLevel(0));
        Assert.Equal(3, PlayerPrefsManager.GetStars());
    }

    // Each success type completes its mission, earning 1 to 3 stars.
    [Fact]
    public void Mission_EachSuccessTypeCompletes()
    {
        // Entry i is the objective for mission i; for mission 1 the car stops and then parks for
        // 3.1 s, past its 3 s stay.
        Action[] objectives =
        {
            Reach,
            () => { Play.Drive(40); Play.Wait(0.1f); Play.Drive(0); Reach(); Play.Wait(3.1f); },
            () => { Play.Drive(100); Play.Wait(3); Play.Drive(0); },
            () => Play.Wait(20),
            () => { Play.Goto("Target1"); Play.Goto("Target2"); },
            () => { Play.Drive(130); Play.Wait(0.1f); Play.Drive(0); },
            () => { Reach(); Play.Wait(2.1f); },
        };
        for (int i = 0; i < objectives.Length; i++)
        {
            var m = Accept(i);
            objectives[i]();
            Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
            Assert.InRange(m.StarsEarned, 1, 3);
            Play.Wait(6.1f);
            Assert.Equal(State.MissionCompleteState, Play.Game.CurrentState);
            Assert.True(PlayerPrefsManager.IsMissionCompleted(i));
            // Cash must equal this mission's CashEarned on every pass, so each Accept's Play.Start
            // is expected to begin from a zero balance.
            Assert.Equal(m.CashEarned, PlayerPrefsManager.GetCash());
        }
    }

    // Each failure (time, damage, distance, destruction, speed) fails its mission.
    [Fact]
    public void Mission_EachFailureFails()
    {
        (int mission, Action act)[] failures =
        {
            (2, () => Play.Wait(40)),
            (3, () => Crash(3)),
            (0, () => { Play.Car.transform.position += new Vector3(0, 0, -300); Play.Wait(0.1f); }),
            (5, () => Play.Goto("Target1")),
            (1, () => { Play.Drive(160); Play.Wait(0.1f); Play.Drive(0); }),
        };
        // Each case breaks a different rule: mission 2 waits out 40 s, mission 3 takes its third
        // hit, mission 0 moves 300 back from its start, mission 5 hits Target1, and mission 1
        // passes 150 km/h.
        foreach (var (i, act) in failures)
        {
            var m = Accept(i);
            act();
            Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
            Assert.True(Play.Game.MissionEndFailureSequenceCanvas.activeSelf);
            Play.Wait(6.1f);
            Assert.Equal(State.MissionFailState, Play.Game.CurrentState);
            Assert.True(Play.Game.missionFailureCanvas.activeSelf);
            // After the failure sequence the car is placed at MissionEndPosition.
            Assert.Equal(m.MissionEndPosition.position, Play.Car.transform.position);
            Assert.False(PlayerPrefsManager.IsMissionCompleted(i));
        }
    }

    // DoubleRewardMission (ad), then MissionRestart and MissionExit.
    [Fact]
    public void Mission_DoubleRewardRestartExit()
    {
        var m = Accept(0);
        Reach();
        Play.Wait(6.1f);
        Tap(Btn.DoubleRewardMission);
        Assert.Equal(3000, PlayerPrefsManager.GetCash());
        // Restarting from the complete screen returns at once to MissionWaitToStart, with the car
        // back at its start.
        Tap(Btn.MissionRestartCompleted);
        Assert.Equal(State.MissionState, Play.Game.CurrentState);
        Assert.Equal(MS.MissionWaitToStart, m.CurrentMissionState);
        Assert.Equal(m.MissionStartingPosition.position, Play.Car.transform.position);
        // 8.1 s of start sequence plus 35 s keeps the rerun in DuringMission; the 300-unit move
        // then fails it, and 6.2 s later the fail screen is reached.
        Play.Wait(8.1f + 35);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Play.Car.transform.position += new Vector3(0, 0, -300);
        Play.Wait(6.2f);
        Assert.Equal(State.MissionFailState, Play.Game.CurrentState);
        Tap(Btn.MissionExitFailed);
        Assert.Equal(State.FreeRoamState, Play.Game.CurrentState);
        // Exiting after a failure leaves the car at MissionEndPosition, hides the arrow and shows
        // every mission object again.
        Assert.Equal(m.MissionEndPosition.position, Play.Car.transform.position);
        Assert.False(Play.Game.ArrowLookAt.gameObject.activeSelf);
        Assert.All(Play.Game.missionArray, go => Assert.True(go.activeSelf));
    }

    // A mission with a cutscene plays it and MissionPlayFromCS starts the mission after it.
    [Fact]
    public void Mission_CutsceneThenPlayFromCS()
    {
        FreeRoam();
        var gm = Play.Game;
        var m = M(7);
        Play.Goto("Mission7_ReachPoint");
        Tap(Btn.AcceptMission);
        Assert.True(m.CutSceneObject.isPlaying);
        Assert.True(gm.CutsceneCanvas.activeSelf);
        Assert.False(gm.HUDCanvas.activeSelf);
        Assert.False(gm.MissionStartSequenceCanvas.activeSelf);
        Assert.Equal(new[] { "Night Delivery", "The client is waiting at the docks." }, new[] { gm.missionCSName.text, gm.missionCSObjective.text });
        // Ten seconds of cutscene leave the mission in MissionWaitToStart, waiting for
        // MissionPlayFromCS.
        Play.Wait(10);
        Assert.Equal(MS.MissionWaitToStart, m.CurrentMissionState);
        Tap(Btn.MissionPlayFromCS);
        // The button skips the cutscene, swaps its canvas for the HUD and starts the usual 8.1 s
        // start sequence.
        Assert.True(m.CutSceneObject.skipped);
        Assert.False(gm.CutsceneCanvas.activeSelf);
        Assert.True(gm.HUDCanvas.activeSelf);
        Assert.True(gm.MissionStartSequenceCanvas.activeSelf);
        Play.Wait(8.1f);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
    }

    // _1_Mission starts its mission from the cutscene and rates the race by distance; _2_/_3_Mission switch states.
    [Fact]
    public void SpecialMissions_StartRateAndSwitchStates()
    {
        FreeRoam();
        var gm = Play.Game;
        GameObject scene = null;
        C_High_way_race_mission_special race = null;
        // The mission, its cutscene and _1_Mission share one root object; the race component sits
        // three levels down, under Road, Lane and Race, with a distance limit of 1000.
        EngineHost.Build(() =>
        {
            scene = new GameObject("SpecialMission");
            var mission = scene.AddComponent<Mission>();
            mission.Player = Play.Car;
            mission.CutSceneObject = scene.AddComponent<CinemaDirector.Cutscene>();
            scene.AddComponent<_1_Mission>();
            Transform parent = scene.transform;
            foreach (var name in new[] { "Road", "Lane", "Race" })
            {
                var child = new GameObject(name);
                child.transform.SetParent(parent, false);
                parent = child.transform;
            }
            race = parent.gameObject.AddComponent<C_High_way_race_mission_special>();
            race.DistanceLimit = 1000;
        });
        gm.missionArray = new[] { scene };
        // currentMission is set to 3 first, so that ChangeToStart's reset to 0 can be seen.
        gm.currentMission = 3;
        var one = scene.GetComponent<_1_Mission>();
        one.ChangeToStart();
        Assert.Equal(0, gm.currentMission);
        Assert.True(scene.GetComponent<Mission>().CutSceneObject.skipped);
        Assert.True(gm.MissionStartSequenceCanvas.activeSelf);
        Play.Wait(8.1f);
        Assert.Equal(MS.DuringMission, scene.GetComponent<Mission>().CurrentMissionState);
        // Expected ratings: 50 gives 1 star, 150 gives 2, 500 gives 3, and 1200, past the 1000
        // limit, drops back to 1.
        foreach (var (distance, stars) in new[] { (50, 1), (150, 2), (500, 3), (1200, 1) })
        {
            gm.MissionCompleteGUIManager(0, false);
            // Driving at 80 before the rating lets the speed check show that EvaluateStars brought
            // the car to 0.
            Play.Drive(80);
            one.EvaluateStars(distance);
            Play.Wait(0.1f);
            Assert.Equal(0f, Play.Car.GetComponent<RCC_CarControllerV3>().speed);
            Assert.Equal(new[] { stars == 1, stars == 2, stars == 3 }, new[] { gm._1StarsCanvas.activeSelf, gm._2StarsCanvas.activeSelf, gm._3StarsCanvas.activeSelf });
        }

        // _2_Mission and _3_Mission are added to bare objects; NoCSStateYet switches the game to
        // MissionCompleteState, and ChangeState switches it back to MissionState.
        var two = new GameObject("Special2").AddComponent<_2_Mission>();
        var three = new GameObject("Special3").AddComponent<_3_Mission>();
        two.NoCSStateYet();
        Assert.Equal(State.MissionCompleteState, gm.CurrentState);
        two.ChangeState();
        Assert.Equal(State.MissionState, gm.CurrentState);
        three.NoCSStateYet();
        Assert.Equal(State.MissionCompleteState, gm.CurrentState);
        three.ChangeState();
        Assert.Equal(State.MissionState, gm.CurrentState);
    }

    // Fuel and repair boxes, the treasure, a cash hit, traffic, checkpoints, the world's end and the explosion.
    [Fact]
    public void Pickups_FuelRepairCashCheckpointsWorldEndExplosion()
    {
        FreeRoam();
        var gm = Play.Game;
        var fb = FeedbackManager.Instance;
        GameObject fuel = GameObject.Find("FuelBox"), repair = GameObject.Find("RepairBox"), barrel = GameObject.Find("ExplosiveBarrel"), treasure = GameObject.Find("SpecialTreasure");
        Play.Goto("FuelBox");
        // FuelBox fills the tank to 1 and RepairBox sets repairNow; each box shows its message and
        // is deactivated after use.
        Assert.Equal(1f, gm.VehicleSpecsInstance.GetFuelAmount());
        Assert.Equal("Got Fuel", fb.CanvasText.text);
        Assert.False(fuel.activeSelf);
        Play.Goto("RepairBox");
        Assert.True(Play.Car.GetComponent<RCC_CarControllerV3>().repairNow);
        Assert.Equal("Car Repaired", fb.CanvasText.text);
        Assert.False(repair.activeSelf);
        Play.Goto("SpecialTreasure");
        // Cash reaches 10000 after the treasure, then gains 250 from HitCash and 250 from
        // HitTreasure, and loses 50 for one traffic crash, ending at 10450.
        Assert.Equal(10000, PlayerPrefsManager.GetCash());
        Assert.False(treasure.activeSelf);
        Play.Goto("HitCash");
        Assert.Equal("10250", gm.cashEarnedText[0].text);
        Play.Goto("HitTreasure");
        Assert.Equal(("10500", "Found Treasure + 250"), (gm.cashEarnedText[0].text, fb.CanvasText.text));
        Crash(1);
        Assert.Equal(10450, PlayerPrefsManager.GetCash());

        var cps = UnityEngine.Object.FindObjectOfType<Checkpoint>().CPArray;
        // Touching a checkpoint makes it the reset point, hides it and aims the arrow at the next
        // one; from cps[2] the next one wraps round to cps[0].
        Play.Goto("CheckpointObject1000");
        Assert.Equal(cps[0].transform, gm.CurrentResetPoint);
        Assert.Equal(cps[1].transform, gm.DestinationLookAtObject.Target);
        Assert.Equal(new[] { false, true, false }, new[] { cps[0].activeSelf, cps[1].activeSelf, cps[2].activeSelf });
        Play.Goto("HitCheckPoint");
        Assert.True(cps[2].activeSelf);
        Play.Goto("CheckpointObject1100");
        Assert.Equal((cps[2].transform, cps[0].transform), (gm.CurrentResetPoint, gm.DestinationLookAtObject.Target));
        Assert.True(cps[0].activeSelf);

        Play.Goto("WorldEnd");
        // The world's end puts the car at a height of 0.78.
        Assert.Equal(0.78f, Play.Car.transform.position.y, 3);
        Assert.Equal("Congrates, you reached the end of the world", fb.CanvasText.text);

        var crate = GameObject.Find("Crate").GetComponent<Rigidbody>();
        Play.Goto("ExplosiveBarrel");
        // The barrel switches on its Fire child, hides itself and pushes the crate up and along
        // +x.
        Assert.True(barrel.transform.Find("Fire").gameObject.activeSelf);
        Assert.False(barrel.activeSelf);
        Assert.True(crate.velocity.x > 0 && crate.velocity.y > 0);
    }

    // Hits up to the threshold damage the car; DamageRepairDone, DamageRepairFull (ad); the test drive's damaged-car panel and penalty.
    [Fact]
    public void Damage_FreeRoamRepairsAndTestDrivePenalty()
    {
        Play.Start();
        var gm = Play.Game;
        Play.StoreThenFreeRoam(6);
        // Four hits stay in free roam and the fifth brings DamageState; after DamageRepairDone it
        // again takes five hits.
        Crash(4);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Crash(1);
        Assert.Equal(State.DamageState, gm.CurrentState);
        Tap(Btn.DamageRepairDone);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Crash(5);
        Assert.Equal(State.DamageState, gm.CurrentState);
        // repairNow is cleared first, so a true value afterwards must come from DamageRepairFull.
        Play.Car.GetComponent<RCC_CarControllerV3>().repairNow = false;
        Tap(Btn.DamageRepairFull);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Assert.True(Play.Car.GetComponent<RCC_CarControllerV3>().repairNow);
        Assert.Equal(4500, PlayerPrefsManager.GetCash());

        // These five presses, by index, reach TestDriveState, which the next check requires.
        Play.Press("GameplayStateButton", 0);
        Play.Press("PauseGameStateButton", 3);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 1);
        Play.Press("GarageStateButton", 2);
        Assert.Equal(State.TestDriveState, gm.CurrentState);
        // Five hits during the test drive open the damaged-car panel.
        Crash(5);
        Assert.True(gm.damagedCarDuringTestDriveCanvas.activeSelf);
        Assert.Equal(3750, PlayerPrefsManager.GetCash());
        Tap(Btn.TestDriveVehicleDamagePenaltyOK);
        // The penalty OK button takes 300 (3750 → 3450), closes the panel and returns to
        // BeginState.
        Assert.Equal(3450, PlayerPrefsManager.GetCash());
        Assert.False(gm.damagedCarDuringTestDriveCanvas.activeSelf);
        Assert.Equal(State.BeginState, gm.CurrentState);
    }
}
