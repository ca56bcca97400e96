using UnityEngine;

/// <summary>
/// Tells whether the player's car is drifting.
/// </summary>
public class DriftManager : Singleton<DriftManager>
{
    public bool IsDrifingFromController
    {
        get { return GameManager.instance.VehicleSpecsInstance.GetComponent<RCC_CarControllerV3>().driftingNow; }
    }
}
