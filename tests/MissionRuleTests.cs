/*
 * Drives mission scenarios through the Play harness and the MissionTests helpers, then checks each
 * Mission's state and StarsEarned, the GameManager state, the damage bar, and the cash and stars
 * that PlayerPrefsManager saves. Most scenarios start from MissionTests.Accept, so they see a
 * mission that is already past its 8.1 s start sequence. Each limit is probed just inside and just
 * past its value.
 */
using System;
using UnityEngine;
using Xunit;
using Btn = GameManager.GamePlayStateButtons;
using MS = Mission.MissionState;
using State = GameManager.GameState;

public class MissionRuleTests
{
    // Star rules: Time counts the seconds left, Distance and DamageControl reward staying under (descending) numbers, the others passing them.
    [Fact]
    public void Stars_ByEachBasis()
    {
        (int mission, int[] numbers, Action act, int stars)[] cases =
        {
            (0, new[] { 0, 10, 20, 30 }, () => { Play.Wait(35); MissionTests.Reach(); }, 2),
            (2, new[] { 400, 200, 100, 50 }, () => { Play.Drive(100); Play.Wait(3); }, 1),
            (3, new[] { 5, 3, 1, 0 }, () => { MissionTests.Crash(1); Play.Wait(20); }, 1),
            (4, new[] { 0, 1, 2, 3 }, () => { Play.Goto("Target1"); Play.Goto("Target2"); }, 1),
            (5, new[] { 0, 100, 125, 140 }, () => { Play.Drive(130); Play.Wait(0.1f); }, 2),
        };
        // Each case accepts its mission afresh and replaces the thresholds, then expects
        // MissionWaitToEnd before it reads StarsEarned.
        foreach (var (i, numbers, act, stars) in cases)
        {
            var m = MissionTests.Accept(i);
            m.StarsAwardingNumbers = numbers;
            act();
            Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
            Assert.Equal(stars, m.StarsEarned);
        }

        var first = MissionTests.Accept(0);
        MissionTests.Reach();
        Play.Wait(6.1f);
        Assert.Equal(3, PlayerPrefsManager.GetStarsForLevel(0));
        MissionTests.Tap(Btn.MissionRestartCompleted);
        // The 8.1 s covers the restarted start sequence, and the extra 55 s use up the time, so
        // the rerun earns 0 stars while the saved 3 stay.
        Play.Wait(8.1f + 55);
        MissionTests.Reach();
        Play.Wait(6.1f);
        Assert.Equal(0, first.StarsEarned);
        Assert.Equal(3, PlayerPrefsManager.GetStarsForLevel(0));
    }

    // Failure rules: speed and distance must pass their limits, hits and time reach theirs; hits in the start sequence don't count.
    [Fact]
    public void Failures_AtTheirLimits()
    {
        var m = MissionTests.Accept(1);
        // Holding exactly 150 for a second keeps the mission running; 151 ends it within 0.1 s.
        Play.Drive(150);
        Play.Wait(1);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Play.Drive(151);
        Play.Wait(0.1f);
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);

        m = MissionTests.Accept(0);
        // 400 units short of the target the mission still runs; at 402 it ends.
        Vector3 spot = Play.Game.DestinationLookAtObject.Target.position;
        Play.Car.transform.position = spot + new Vector3(0, 0, -400);
        Play.Wait(1);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Play.Car.transform.position = spot + new Vector3(0, 0, -402);
        Play.Wait(0.1f);
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);

        m = MissionTests.Accept(2);
        // At 39.5 s the mission still runs; 0.6 s more makes 40.1 s and ends it.
        Play.Wait(39.5f);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Play.Wait(0.6f);
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);

        // Accept is not used here, because its wait would come before these crashes; these two
        // crashes land in the start sequence and must not count.
        MissionTests.FreeRoam();
        Play.Goto("Mission3_TimeStayed");
        MissionTests.Tap(Btn.AcceptMission);
        MissionTests.Crash(2);
        Play.Wait(8.1f);
        m = MissionTests.M(3);
        MissionTests.Crash(1);
        Play.Goto("HitBomb");
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        // Crash(1) plus the bomb make two counted hits out of three, so the bar shows 2/3.
        Assert.Equal(2f / 3, Play.Game.DamageBar.fillAmount, 3);
        MissionTests.Crash(1);
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
    }

    // FinalDestination: a reverse-parking spot counts only a car facing within 45° of its back; leaving resets the stay timer, which stops once the stay is done.
    [Fact]
    public void FinalDestination_ReverseParkingAndStayTimer()
    {
        var m = MissionTests.Accept(1);
        Transform spot = Play.Game.DestinationLookAtObject.Target;
        spot.GetComponent<FinalDestination>().reverseParking = true;
        // Leave moves the car 30 units off for 0.1 s, which clears the stay timer between
        // attempts.
        void Park(float yaw, float seconds)
        {
            Play.Car.transform.rotation = Quaternion.Euler(0, yaw, 0);
            Play.Car.transform.position = spot.position;
            Play.Wait(seconds);
        }
        void Leave()
        {
            Play.Car.transform.position = spot.position + new Vector3(0, 0, 30);
            Play.Wait(0.1f);
        }
        // Yaw 0 is 180° and yaw 130 is 50° from the back-facing 180°, so 3.5 s there completes
        // nothing; yaw 150 is 30° off and counts, but the stay is cut at 2 s.
        Park(0, 3.5f);
        Leave();
        Park(130, 3.5f);
        Leave();
        Park(150, 2);
        Leave();
        // Yaw 210 is 30° off on the other side; 2 + 1.1 = 3.1 s passes the 3 s stay.
        Park(210, 2);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        Play.Wait(1.1f);
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
        float stayed = spot.GetComponent<FinalDestination>().timer;
        Play.Wait(0.5f);
        Assert.Equal(stayed, spot.GetComponent<FinalDestination>().timer);
    }

    // ImpactHitsManager outside missions: Cash pays; Bomb and Traffic count to the threshold, Traffic charged; RepairCar restarts the count; none once damage is removed.
    [Fact]
    public void Hits_OutsideMissions()
    {
        Play.Start();
        var gm = Play.Game;
        Play.StoreThenFreeRoam(6);
        Play.Goto("HitEnemy");
        Play.Goto("Target1");
        Play.Goto("HitCash");
        // HitCash adds 250, giving 5250.
        Assert.Equal(5250, PlayerPrefsManager.GetCash());
        Assert.Equal("5250", gm.cashEarnedText[0].text);
        MissionTests.Crash(4);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        Play.Goto("HitBomb");
        Assert.Equal(State.DamageState, gm.CurrentState);
        // 5250 − 4 × 50 = 5050, so each traffic crash cost 50 and the bomb cost nothing.
        Assert.Equal(5050, PlayerPrefsManager.GetCash());
        MissionTests.Tap(Btn.DamageRepairDone);
        // Four crashes, the RepairBox and four more crashes stay in free roam only because the box
        // restarted the count.
        MissionTests.Crash(4);
        Play.Goto("RepairBox");
        MissionTests.Crash(4);
        Assert.Equal(State.FreeRoamState, gm.CurrentState);
        MissionTests.Crash(1);
        Assert.Equal(State.DamageState, gm.CurrentState);

        Play.Start();
        Play.StoreThenFreeRoam(4);
        MissionTests.Crash(6);
        Play.Goto("HitBomb");
        Assert.Equal(State.FreeRoamState, Play.Game.CurrentState);
    }

    // ImpactHitsManager in a mission: Enemy and DestroyObject count for it (not those hit before); Bomb and Traffic go to its damage rule, not the car's damage state.
    [Fact]
    public void Hits_InMissions()
    {
        MissionTests.FreeRoam();
        // Target1 is destroyed before the mission is accepted, so the counter later reads 1, not
        // 2.
        Play.Goto("Target1");
        Play.Goto("Mission4_DestructionOfObjects");
        MissionTests.Tap(Btn.AcceptMission);
        Play.Wait(8.1f);
        var m = MissionTests.M(4);
        MissionTests.Crash(6);
        Play.Goto("HitBomb");
        Assert.Equal(State.MissionState, Play.Game.CurrentState);
        Play.Goto("HitEnemy");
        Assert.Equal("1", Play.Game.ObjectsDestoyedText.text);
        Assert.Equal(MS.DuringMission, m.CurrentMissionState);
        // Target2 is the second counted object and ends mission 4.
        Play.Goto("Target2");
        Assert.Equal(MS.MissionWaitToEnd, m.CurrentMissionState);
    }
}
