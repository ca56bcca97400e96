using UnityEngine;

/// <summary>
/// Holds the steering sensitivity that the settings choose.
/// </summary>
public class VehicleInputMapper : MonoBehaviour
{
    public static VehicleInputMapper instance = null;

    public float sensitiveOm;

    void Awake()
    {
        instance = this;
    }
}
