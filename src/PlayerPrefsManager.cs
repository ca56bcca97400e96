/*
 * Static storage for settings and progress, with every value kept through PlayerPrefsX under fixed
 * or composed string keys. Per-item keys are built by appending an index to a prefix; for example,
 * the mission status prefix plus 3 is the key for mission 3. Running counters live under separate
 * keys so callers can show done/total figures. MissionComplete, UnlockVehicle and the treasure
 * setters also bump those counters, so counts stay in step only when progress goes through these
 * methods.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PlayerPrefsManager : MonoBehaviour
{
    /// <summary>
    /// ModificationToString maps each value to one of the fragment constants below.
    /// </summary>
    public enum Modification
    {
        Engine,
        Wheels,
        Paint,
        Spoilers,
    }

    /// <summary>
    /// VEHICLE_UNLOCKED, MISSION_STATUS_KEY and MISSION_STARS are prefixes combined with an index;
    /// for example, MISSION_STARS plus 4 is the key for mission 4. Other constants here are used as
    /// whole keys.
    /// </summary>
    private const string MASTER_VOLUME_KEY = "master_Volume";
    private const string MUSIC_KEY = "Music";
    private const string SOUND_KEY = "Sound";
    private const string CONTROL_KEY = "Controls";
    private const string METRICS_KEY = "Metrics";
    private const string GRAPHICS_KEY = "UnityGraphicsQuality";
    private const string SENSITIVITY_KEY = "Sensitivity";
    private const string LANGUAGE_KEY = "Language";
    private const string DISTANCE_TRAVELED = "Distance_Total";
    private const string TIME_PLAYED = "Time_Played";
    private const string VEHICLE_UNLOCKED = "Vehicle_Unlocked_";
    private const string SELECTED_VEHICLE = "Selected_Vehicle";
    private const string DRIVEMODE_KEY = "Drive_Mode_";
    private const string ADS_ENABLED = "Ads_enabled";
    private const string VEHICLE_NO = "Vehicle_";
    private const string PAINT = "_Paint_";
    private const string WHEELS = "_Wheels_";
    private const string SPOILERS = "_Spoilers_";
    private const string ENGINE = "_Engine_";
    private const string SELECTED_MOD = "Selected_Mod_";
    private const string ACCELERATION = "_Acceleration_";
    private const string BRAKES = "_Brakes_";
    private const string HANDLING = "_Handling_";
    private const string MILEAGE = "_Mileage_";
    private const string TOPSPEED = "_Top_Speed_";
    private const string TOUGHNESS = "_Toughness_";
    private const string CASH_KEY = "Cash";
    private const string STARS_KEY = "Stars";
    private const string MISSION_STATUS_KEY = "Mission_Completed_";
    private const string MISSION_STARS = "Mission_Stars_";
    #region Language

    public enum Language
    {
        English,
        Chinese,
        Spanish,
        Arabic,
        German,
        Korean,
        French,
        Russian,
        Japanese,
        Italian,
    }

    #endregion


    /// <summary>
    /// Plain static fields that last only for the session. This class neither saves nor reads them.
    /// </summary>
    public static Modification currentMod;
    public static int CurrentLanguage;

    #region Languages

    /// <summary>
    /// Writes the same key as setLanguage, so the two setters and the two getters are
    /// interchangeable.
    /// </summary>
    public static void SetCurrentLanguage(int language)
    {
        PlayerPrefsX.SetInt(LANGUAGE_KEY,language);
    }
    public static int GetCurrentLanguage()
    {
        return PlayerPrefsX.GetInt(LANGUAGE_KEY);
    }



    #endregion
    #region Master

    /// <summary>
    /// Returns the fragment constant for a mod, such as _Paint_ for Paint. A value outside the enum
    /// throws.
    /// </summary>
    public static string ModificationToString(Modification modification)
    {
        switch (modification)
        {
            case Modification.Engine:
                return ENGINE;
            case Modification.Wheels:
                return WHEELS;
            case Modification.Paint:
                return PAINT;
            case Modification.Spoilers:
                return SPOILERS;

            default:
                throw new ArgumentOutOfRangeException(nameof(modification), modification, null);
        }
    }


    public static void SetMasterVolume(float volume)
    {
        PlayerPrefsX.SetFloat(MASTER_VOLUME_KEY,volume);
    }

    public static float GetMasterVolume()
    {
        return PlayerPrefsX.GetFloat(MASTER_VOLUME_KEY);
    }

    public static void SetAdsStatus(bool on)
    {
        PlayerPrefsX.SetBool(ADS_ENABLED,on);
    }

    public static bool GetAdsStatus()
    {
        return PlayerPrefsX.GetBool(ADS_ENABLED);
    }

    /// <summary>
    /// The damage and fuel flags are stored under literal keys rather than the constants above.
    /// </summary>
    public static void SetDamageRemovedStatus(bool on)
    {
        PlayerPrefsX.SetBool("Damage Status",on);
    }

    public static bool GetDamageRemoved()
    {
        return PlayerPrefsX.GetBool("Damage Status");
    }

    public static bool GetFuelRemovedStatus()
    {
        return PlayerPrefsX.GetBool("Fuel Status");
    }

    public static void SetFuelRemovedStatus(bool on)
    {
        PlayerPrefsX.SetBool("Fuel Status",on);
    }

    /// <summary>
    /// Only stores the flag. SoundManager reads it before each effect, and in Awake to mute the
    /// AudioListener.
    /// </summary>
    public static void ToggleSound(bool toggle)
    {
        PlayerPrefsX.SetBool(SOUND_KEY,toggle);
    }
    
    public static bool IsSoundOn()
    {
        return PlayerPrefsX.GetBool(SOUND_KEY);
    }
    public static void ToggleMusic(bool toggle)
    {
        PlayerPrefsX.SetBool(MUSIC_KEY,toggle);
    }
    
    public static bool IsMusicOn()
    {
        return PlayerPrefsX.GetBool(MUSIC_KEY);
    }

    public static void SetControlsIndex(int Controls)
    {
        PlayerPrefsX.SetInt(CONTROL_KEY,Controls);
    }

    public static int GetControlsIndex()
    {
        return PlayerPrefsX.GetInt(CONTROL_KEY);
    }

    public static void setMetrics(int metrics)
    {
        PlayerPrefsX.SetInt(METRICS_KEY,metrics);
    }

    public static int GetMetrics()
    {
        return PlayerPrefsX.GetInt(METRICS_KEY);
    }
    
    public static void setGraphics(int quality)
    {
        PlayerPrefsX.SetInt(GRAPHICS_KEY,quality);
    }

    public static int GetGraphics()
    {
        return PlayerPrefsX.GetInt(GRAPHICS_KEY);
    }
    public static void setSensitivity(int sensitivity)
    {
        PlayerPrefsX.SetInt(SENSITIVITY_KEY,sensitivity);
    }

    public static int GetSensitivity()
    {
        return PlayerPrefsX.GetInt(SENSITIVITY_KEY);
    }
    public static void setLanguage(int language)
    {
        PlayerPrefsX.SetInt(LANGUAGE_KEY,language);
    }

    public static int GetLanguage()
    {
        return PlayerPrefsX.GetInt(LANGUAGE_KEY);
    }

    public static void SetDriveMode(int driveMode)
    {
        PlayerPrefsX.SetInt(DRIVEMODE_KEY,driveMode);
    }

    public static int GetDriveMode()
    {
        return PlayerPrefsX.GetInt(DRIVEMODE_KEY);
    }


    #endregion

    #region Cash

    /// <summary>
    /// Adds amount, which may be negative, then clamps the stored total at 0. With 50 cash,
    /// ChangeCash(-80) first stores -30 and then 0.
    /// </summary>
    public static void ChangeCash(int amount)
    {
        PlayerPrefsX.SetInt(CASH_KEY,PlayerPrefsX.GetInt(CASH_KEY)+amount);
        if (PlayerPrefsX.GetInt(CASH_KEY) < 0)
        {
            PlayerPrefsX.SetInt(CASH_KEY,0);
        }
    }
    public static int GetCash()
    {
        return PlayerPrefsX.GetInt(CASH_KEY);
    }

    #endregion

    #region Stars

    /// <summary>
    /// Same add-then-clamp rule as cash: 5 stars plus -7 ends at 0.
    /// </summary>
    public static void ChangeStars(int amount)
    {
        PlayerPrefsX.SetInt(STARS_KEY,PlayerPrefsX.GetInt(STARS_KEY)+amount);
        if (PlayerPrefsX.GetInt(STARS_KEY) < 0)
        {
            PlayerPrefsX.SetInt(STARS_KEY,0);
        }
    }
    public static int GetStars()
    {
        return PlayerPrefsX.GetInt(STARS_KEY);
    }
    #endregion
    
    #region MissionStatus

    /// <summary>
    /// Only completed missions earn stars, and only the improvement over the stored count is added
    /// to the total. Example: with 2 stars stored, an award of 3 adds 1 star and stores 3, while an
    /// award of 1 adds nothing.
    /// </summary>
    public static void AwardStarsForLevel(int LevelToCheck,int awardStars)
    {
        if (PlayerPrefsX.GetBool(MISSION_STATUS_KEY+LevelToCheck))
        {
            // Separates a mission's first rating from a stored one, so the first award adds its
            // full count.
            if (!PlayerPrefs.HasKey(MISSION_STARS+LevelToCheck))
            {
                ChangeStars(awardStars);
                PlayerPrefsX.SetInt(MISSION_STARS+LevelToCheck,awardStars);
                Debug.Log("Awarded Stars, New "+PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck));
            }
            else if (PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck)<awardStars)
            {
                ChangeStars(awardStars-PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck));
                PlayerPrefsX.SetInt(MISSION_STARS+LevelToCheck,awardStars);
                Debug.Log("Awarded Stars, New More "+PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck));
            }
            else
            {
                Debug.Log("Awarded Stars, NOT OLD WERE MORE "+PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck));
            }
        }
    }

    public static int GetStarsForLevel(int LevelToCheck)
    {
        return PlayerPrefsX.GetInt(MISSION_STARS+LevelToCheck);
    }
    /// <summary>
    /// The completed flag guards the counter, so completing a mission twice counts it only once.
    /// </summary>
    public static void MissionComplete(int LevelToChange)
    {
        if (!PlayerPrefsX.GetBool(MISSION_STATUS_KEY+LevelToChange))
        {
            PlayerPrefsX.SetBool(MISSION_STATUS_KEY+LevelToChange,true);
            IncrementCompletedMissionCount();
        
        }
        else
        {
            Debug.Log("Already Completed");
        }
    } 
    
    public static bool IsMissionCompleted(int LevelToCheck)
    {
        return PlayerPrefsX.GetBool(MISSION_STATUS_KEY+LevelToCheck);
    }
    #endregion

    #region Average
    public static void SetPlayerTime(float timePlayed)
    {
        PlayerPrefsX.SetFloat(TIME_PLAYED,timePlayed);
    }

    public static float GetTimePlayed()
    {
        return PlayerPrefsX.GetFloat(TIME_PLAYED);
    }
    /// <summary>
    /// Accumulates distance with the same clamp at 0 used for cash and stars.
    /// </summary>
    public static void ChangeDistanceTravelled(float distance)
    {
        PlayerPrefsX.SetFloat(DISTANCE_TRAVELED,PlayerPrefsX.GetFloat(DISTANCE_TRAVELED)+distance);
        if (PlayerPrefsX.GetFloat(DISTANCE_TRAVELED) < 0)
        {
            PlayerPrefsX.SetFloat(DISTANCE_TRAVELED,0);
        }
    }
    public static float GetDistanceTravelled()
    {
        return PlayerPrefsX.GetFloat(DISTANCE_TRAVELED);
    }
    #endregion

    #region VehicleStatus
    /// <summary>
    /// Logs the key and its stored flag before returning that flag.
    /// </summary>
    public static bool IsVehicleUnlocked(int vehicleIndex)
    {
        
        Debug.Log(VEHICLE_UNLOCKED+vehicleIndex+PlayerPrefsX.GetBool(VEHICLE_UNLOCKED+vehicleIndex));
        return PlayerPrefsX.GetBool(VEHICLE_UNLOCKED+vehicleIndex);
    }
    /// <summary>
    /// Same guard as MissionComplete: a second unlock leaves the unlocked count unchanged.
    /// </summary>
    public static void UnlockVehicle(int vehicleIndex)
    {
        if (!PlayerPrefsX.GetBool(VEHICLE_UNLOCKED+vehicleIndex))
        {
            PlayerPrefsX.SetBool(VEHICLE_UNLOCKED+vehicleIndex,true);
            Debug.Log("VEHICLE "+vehicleIndex+" Has Been Unlocked");
            IncrementUnlockedVehiclesCount();
        
        }
        else
        {
            Debug.Log("Already Completed");
        }
    } 
    
    public static int GetSelectedVehicle()
    {
        return PlayerPrefsX.GetInt(SELECTED_VEHICLE);
    }

    public static void SelectVehicle(int vehicleIndex)
    {
        PlayerPrefsX.SetInt(SELECTED_VEHICLE,vehicleIndex);
       
    }
    #endregion

    #region Unlock Vehicles

    /// <summary>
    /// Each vehicle's sibling index is used as its vehicle index, so the vehicles' order under
    /// their parent decides which keys are set.
    /// </summary>
    public static void UnlockAllVehicles()
    {
        foreach (GameObject vehicle in GameManager.instance.vehicleArray)
        {
          UnlockVehicle(vehicle.transform.GetSiblingIndex());
          
        }
    }

    #endregion

    #region Treasures

    #region Common
    public static bool GetTreasureBeenHit(int treasureIndex)
    {
        if (PlayerPrefsX.GetBool("Treasure"+treasureIndex))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Adds 1 to the hit count on every call, whether or not the flag was already set, so the count
    /// equals the number of calls.
    /// </summary>
    public static void SetTreasureBeenHit(int treasureIndex)
    {
      PlayerPrefsX.SetBool("Treasure"+treasureIndex,true);
      PlayerPrefsX.SetInt("Treasure Current",PlayerPrefsX.GetInt("Treasure Current")+1);
    }

    public static int GetHitTreasureCount()
    {
        return PlayerPrefsX.GetInt("Treasure Current");
    }

    public static void SetTotalTreasure(int total)
    {
        PlayerPrefsX.SetInt("Treasure Total",total);
    }

    public static int GetTotalTreasure()
    {
        return PlayerPrefsX.GetInt("Treasure Total");
    }
    #endregion

    #region Special

    /// <summary>
    /// Special treasures keep their own flags and counters under keys with the SP marker, separate
    /// from the common ones.
    /// </summary>
    public static void SetTotalSPTreasure(int total)
    {
        PlayerPrefsX.SetInt("Treasure SP Total",total);
    }

    public static int GetHitSPTreasureCount()
    {
        return PlayerPrefsX.GetInt("Treasure SP Current");
    }

    public static int GetTotalSPTreasure()
    {
        return PlayerPrefsX.GetInt("Treasure SP Total");
    }
    
    public static bool GetSpecialTreasureBeenHit(int treasureIndex)
    {
        if (PlayerPrefsX.GetBool("Treasure SP"+treasureIndex))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Like SetTreasureBeenHit, every call adds 1 to the special count.
    /// </summary>
    public static void SetSpecialTreasureBeenHit(int treasureIndex)
    {
        PlayerPrefsX.SetBool("Treasure SP"+treasureIndex,true);
        PlayerPrefsX.SetInt("Treasure SP Current",PlayerPrefsX.GetInt("Treasure SP Current")+1);
    }

    #endregion


    #endregion


    #region Unlocking
    /// <summary>
    /// The unlocked and total vehicle counts use the VEHICLE_UNLOCKED prefix followed by a space
    /// and a word, so they cannot collide with a per-index flag key.
    /// </summary>
    public static void SetUnlockedVehiclesCount(int count)
    {
        PlayerPrefsX.SetInt(VEHICLE_UNLOCKED+" Unlocked",count);
    }

    /// <summary>
    /// Read-modify-write through GetUnlockedVehiclesCount. UnlockVehicle calls it only after a new
    /// unlock.
    /// </summary>
    public static void IncrementUnlockedVehiclesCount()
    {
        PlayerPrefsX.SetInt(VEHICLE_UNLOCKED+" Unlocked",GetUnlockedVehiclesCount()+1);
    }
    public static int GetUnlockedVehiclesCount()
    {
        return PlayerPrefsX.GetInt(VEHICLE_UNLOCKED+" Unlocked");
    }

    public static int GetTotalVehicles()
    {
        return PlayerPrefsX.GetInt(VEHICLE_UNLOCKED+" Total");
    }  
    public static void SetTotalVehicles(int total)
    {
         PlayerPrefsX.SetInt(VEHICLE_UNLOCKED+" Total",total);
    }

    #region MissionCompleteCounter
    /// <summary>
    /// The mission counters use literal keys with a double space, which every setter and getter
    /// here must match exactly.
    /// </summary>
    public static void SetCompletedMissionCount(int count)
    {
        PlayerPrefsX.SetInt("Missions  Unlocked",count);
    }

    public static void IncrementCompletedMissionCount()
    {
        PlayerPrefsX.SetInt("Missions  Unlocked",GetCompletedMissionCount()+1);
    }
    public static int GetCompletedMissionCount()
    {
        return PlayerPrefsX.GetInt("Missions  Unlocked");
    }

    public static int GetTotalMissions()
    {
        return PlayerPrefsX.GetInt("Missions  Total");
    }  
    public static void SetTotalMissions(int total)
    {
        PlayerPrefsX.SetInt("Missions  Total",total);
    }
    #endregion
    #endregion

    #region Scoring

    /// <summary>
    /// Keeps one personal best per score type. With 120 stored, a score of 150 is stored and
    /// returns true; a score of 120 returns false, because a tie does not count.
    /// </summary>
    public static bool SetScore(int score,string scoreType)
    {
        if (score>GetBestScore(scoreType))
        {
            PlayerPrefsX.SetInt("Score "+scoreType,score);
            return true;
        }
           
        

        return false;
    }

    /// <summary>
    /// The key is "Score " plus the type string, so each distinct type string has its own best.
    /// </summary>
    public static int GetBestScore(string scoreType)
    {
        return PlayerPrefsX.GetInt("Score "+scoreType);
    }

    #endregion

    
}
