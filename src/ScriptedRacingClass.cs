/*
 * Serializable holder for a mission's settings: ten on/off flags and a MaxDamage float, nested in
 * Values so Unity can store and edit both levels as fields.
 */
using System;

/// <summary>
/// The scripted values a mission reads when it starts.
/// </summary>
[Serializable]
public class ScriptedRacingClass
{
    public Values MissionValues;

    [Serializable]
    public class Values
    {
        public bool CheckDamage;
        public bool CheckTime;
        public bool CheckSpecificFuel;
        public bool CheckDistance;
        public bool DestroyObject;
        public bool TimeDrift;
        public bool DistanceDrift;
        public bool CheckSpeed;
        public bool CheckSpeedOverTime;
        public bool CheckDestroyInTime;
        public float MaxDamage;
    }
}
