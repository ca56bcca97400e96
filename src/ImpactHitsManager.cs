/*
 * Routes hit events either to the active mission or to free-roam consequences. In MissionState,
 * enemy and destruction hits feed the current Mission's enemy counter, and bomb and traffic hits
 * feed its damage counter. Outside missions, bomb and traffic hits add to a local tally unless
 * damage is switched off in saved prefs. Traffic hits also cost cash, cash and treasure hits add
 * it, and each change is followed by a GUI stats refresh.
 */
using UnityEngine;

/// <summary>
/// Takes the hits of ObjectHitController, TrafficHit and SpecialTreasureHit: mission counters, damage to the
/// player's car and cash.
/// </summary>
public class ImpactHitsManager : Singleton<ImpactHitsManager>
{
    /// <summary>
    /// Free-roam and test-drive hit tally, kept apart from each Mission's own count.
    /// </summary>
    private int _vehicleHitsCount;

    public void ObjectHitManager(ObjectHitController.ObjectHitType hitType, int value)
    {
        GameManager gm = GameManager.instance;
        switch (hitType)
        {
            case ObjectHitController.ObjectHitType.Enemy:
            case ObjectHitController.ObjectHitType.DestroyObject:
                if (gm.CurrentState == GameManager.GameState.MissionState)
                {
                    CurrentMission().EnemyHitsController();
                }
                break;
            case ObjectHitController.ObjectHitType.Bomb:
            case ObjectHitController.ObjectHitType.Traffic:
                if (gm.CurrentState == GameManager.GameState.MissionState)
                {
                    CurrentMission().DamageController();
                }
                else if (!PlayerPrefsManager.GetDamageRemoved())
                {
                    VehicleHit();
                }
                // This runs in every game state, so a traffic hit with value 50 removes 50 cash
                // even during a mission.
                if (hitType == ObjectHitController.ObjectHitType.Traffic)
                {
                    PlayerPrefsManager.ChangeCash(-value);
                    gm.GUIStatsUpdater();
                }
                break;
            case ObjectHitController.ObjectHitType.Cash:
            case ObjectHitController.ObjectHitType.Treasure:
                PlayerPrefsManager.ChangeCash(value);
                gm.GUIStatsUpdater();
                break;
        }
    }

    public void RepairCar()
    {
        _vehicleHitsCount = 0;
    }

    private void VehicleHit()
    {
        GameManager gm = GameManager.instance;
        _vehicleHitsCount++;
        // With damageThreshold 3, the first two hits only count; the third resets the tally and
        // triggers damage for the current state.
        if (_vehicleHitsCount < gm.VehicleSpecsInstance.damageThreshold)
        {
            return;
        }
        _vehicleHitsCount = 0;
        if (gm.CurrentState == GameManager.GameState.FreeRoamState)
        {
            gm.ChangeGameState(GameManager.GameState.DamageState);
        }
        else if (gm.CurrentState == GameManager.GameState.TestDriveState)
        {
            gm.damagedCarDuringTestDriveCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// Relies on GameManager.currentMission, which Mission.UpdateMissionInfo sets from its
    /// MissionIndex.
    /// </summary>
    private Mission CurrentMission()
    {
        return GameManager.instance.missionArray[GameManager.instance.currentMission].GetComponent<Mission>();
    }
}
