/*
 * Checks the floors and keep-the-best rules of PlayerPrefsManager, and the fuel and price rules
 * applied in play. The expected numbers assume that Play.Empty and Play.Start both begin with zero
 * cash and stars, and with nothing bought, completed or hit. The play tests press buttons by
 * canvas name and index, then drive with Play.Drive and Play.Wait. Each assertion reads the state
 * that the steps before it left behind.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MenuRuleTests
{
    // PlayerPrefsManager: cash, stars and distance never go below 0.
    [Fact]
    public void Prefs_CashStarsAndDistanceNeverBelowZero()
    {
        Play.Empty();
        PlayerPrefsManager.ChangeCash(300);
        PlayerPrefsManager.ChangeCash(-100);
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        // Taking 500 from 200 leaves 0, not -300, so an overdraw is floored rather than refused.
        // Stars (2 − 5) and distance (1.5 − 2) floor to 0 the same way.
        PlayerPrefsManager.ChangeCash(-500);
        Assert.Equal(0, PlayerPrefsManager.GetCash());
        PlayerPrefsManager.ChangeStars(2);
        PlayerPrefsManager.ChangeStars(-5);
        Assert.Equal(0, PlayerPrefsManager.GetStars());
        PlayerPrefsManager.ChangeDistanceTravelled(1.5f);
        PlayerPrefsManager.ChangeDistanceTravelled(-2f);
        Assert.Equal(0f, PlayerPrefsManager.GetDistanceTravelled());
    }

    // PlayerPrefsManager: stars are saved only for a completed mission and kept only when better, the total rising with them; a mission counts once.
    [Fact]
    public void Prefs_MissionStarsKeptWhenBetter_CompletionCountedOnce()
    {
        Play.Empty();
        PlayerPrefsManager.AwardStarsForLevel(3, 2);
        Assert.Equal(0, PlayerPrefsManager.GetStarsForLevel(3));
        PlayerPrefsManager.MissionComplete(3);
        PlayerPrefsManager.MissionComplete(3);
        Assert.True(PlayerPrefsManager.IsMissionCompleted(3));
        Assert.False(PlayerPrefsManager.IsMissionCompleted(4));
        // The second MissionComplete for the same mission leaves the count at 1.
        Assert.Equal(1, PlayerPrefsManager.GetCompletedMissionCount());
        // Traced: award 2 keeps 2, and the total becomes 2. Award 1 is worse, so both stay at 2.
        // Award 3 keeps 3, and the total rises only by the gain of 1, to 3.
        foreach (var (award, kept) in new[] { (2, 2), (1, 2), (3, 3) })
        {
            PlayerPrefsManager.AwardStarsForLevel(3, award);
            Assert.Equal(kept, PlayerPrefsManager.GetStarsForLevel(3));
            Assert.Equal(kept, PlayerPrefsManager.GetStars());
        }
    }

    // PlayerPrefsManager: vehicles unlocked count once, treasures are counted per hit, best scores only rise.
    [Fact]
    public void Prefs_VehicleAndTreasureCounts_BestScores()
    {
        Play.Empty();
        PlayerPrefsManager.UnlockVehicle(2);
        PlayerPrefsManager.UnlockVehicle(2);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(2));
        Assert.False(PlayerPrefsManager.IsVehicleUnlocked(1));
        Assert.Equal(1, PlayerPrefsManager.GetUnlockedVehiclesCount());
        PlayerPrefsManager.SetTreasureBeenHit(4);
        PlayerPrefsManager.SetTreasureBeenHit(7);
        PlayerPrefsManager.SetSpecialTreasureBeenHit(1);
        Assert.True(PlayerPrefsManager.GetTreasureBeenHit(4) && !PlayerPrefsManager.GetTreasureBeenHit(5));
        Assert.True(PlayerPrefsManager.GetSpecialTreasureBeenHit(1) && !PlayerPrefsManager.GetSpecialTreasureBeenHit(4));
        // Normal hits 4 and 7 count as 2, and special hit 1 counts as 1. The kinds are kept apart:
        // normal 4 is hit but special 4 reads false.
        Assert.Equal((2, 1), (PlayerPrefsManager.GetHitTreasureCount(), PlayerPrefsManager.GetHitSPTreasureCount()));
        Assert.True(PlayerPrefsManager.SetScore(50, "Drift"));
        Assert.False(PlayerPrefsManager.SetScore(50, "Drift"));
        Assert.False(PlayerPrefsManager.SetScore(40, "Drift"));
        // SetScore returns true only for a strictly higher score: 50 is new, the second 50 ties,
        // 40 is lower and 60 beats it. A name never scored reads 0.
        Assert.True(PlayerPrefsManager.SetScore(60, "Drift"));
        Assert.Equal((60, 0), (PlayerPrefsManager.GetBestScore("Drift"), PlayerPrefsManager.GetBestScore("Airtime")));
    }

    // VehicleSpecs: distance counts everywhere; fuel is not used once removed in the store nor in a mission.
    [Fact]
    public void Fuel_RemovedInStoreAndInMission_DistanceStillCounted()
    {
        var gm = Play.Start();
        Play.StoreThenFreeRoam(5);
        Play.Drive(72);
        Play.Wait(1);
        // 0.02 is 72 × 1 s / 3600, the same ratio that gives 0.05 for 90 over 2 s in MenuTests.
        Assert.Equal(0.02f, PlayerPrefsManager.GetDistanceTravelled(), 4);
        Assert.Equal(0.5f, gm.VehicleSpecsInstance.currentFuelAmount);

        // Clearing the removal here leaves the mission itself as the only reason fuel is not used
        // next.
        PlayerPrefsManager.SetFuelRemovedStatus(false);
        Play.Drive(0);
        Play.Goto("Mission0_ReachPoint");
        Play.Press("GameplayStateButton", 6);
        Assert.Equal(State.MissionState, gm.CurrentState);
        Play.Drive(72);
        Play.Wait(1);
        Assert.Equal(0.04f, PlayerPrefsManager.GetDistanceTravelled(), 4);
        Assert.Equal(0.5f, gm.VehicleSpecsInstance.currentFuelAmount);
    }

    // VehicleSpecs: an empty tank leads to refuel only from free roam, not in a test drive.
    [Fact]
    public void Fuel_EmptyTankInTestDriveKeepsDriving()
    {
        var gm = Play.Start();
        PlayerPrefsManager.ChangeCash(1000);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 2);
        // Driving this hard for 1.5 s empties the tank. The test drive was paid for from the 1000
        // added above.
        Play.Drive(1800);
        Play.Wait(1.5f);
        Assert.True(gm.VehicleSpecsInstance.currentFuelAmount < 0);
        Assert.Equal(State.TestDriveState, gm.CurrentState);
        Assert.False(gm.refuelCanvas.activeSelf);
    }

    // GameManager: BuyVehicle and TestDrive_OK charge only when cash covers the price, else open the store.
    [Fact]
    public void Garage_ChargesOnlyWhenCashCoversPrice()
    {
        var gm = Play.Start();
        // 4999 is one short of the 5000 price of the car that garage button 5 shows, and button 8
        // tries to buy it.
        PlayerPrefsManager.ChangeCash(4999);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 5);
        Play.Press("GarageStateButton", 8);
        Assert.Equal(State.StoreState, gm.CurrentState);
        Assert.Equal(4999, PlayerPrefsManager.GetCash());
        Assert.False(PlayerPrefsManager.IsVehicleUnlocked(1));
        // One more makes exactly 5000. A price equal to the cash is enough and leaves 0.
        PlayerPrefsManager.ChangeCash(1);
        // Back returns to the garage, which shows the selected car again, so button 5 has to step
        // to the car once more.
        Play.Press("StoreStateButton", 0);
        Play.Press("GarageStateButton", 5);
        Play.Press("GarageStateButton", 8);
        Assert.Equal(State.GarageState, gm.CurrentState);
        Assert.Equal(0, PlayerPrefsManager.GetCash());
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(1));

        PlayerPrefsManager.ChangeCash(499);
        // Garage button 2 starts a test drive priced at 500. At 499 it opens the store instead; at
        // 500 it starts and leaves 0.
        Play.Press("GarageStateButton", 2);
        Assert.Equal((State.StoreState, 499), (gm.CurrentState, PlayerPrefsManager.GetCash()));
        PlayerPrefsManager.ChangeCash(1);
        Play.Press("StoreStateButton", 0);
        Play.Press("GarageStateButton", 2);
        Assert.Equal((State.TestDriveState, 0), (gm.CurrentState, PlayerPrefsManager.GetCash()));
    }
}
