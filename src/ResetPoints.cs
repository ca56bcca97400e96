using UnityEngine;

/// <summary>
/// Its children are the points a car can be respawned at.
/// </summary>
public class ResetPoints : Singleton<ResetPoints>
{
    /// <summary>
    /// The reset point nearest the player's car.
    /// </summary>
    public Transform ResetCarTransform()
    {
        Vector3 carPosition = GameManager.instance.VehicleSpecsInstance.transform.position;
        Transform nearest = null;
        foreach (Transform point in transform)
        {
            if (nearest == null || Vector3.Distance(point.position, carPosition) < Vector3.Distance(nearest.position, carPosition))
            {
                nearest = point;
            }
        }
        return nearest;
    }
}
