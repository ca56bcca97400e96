/*
 * Adds one private Vector3 field, position, to TrafficNoRot.
 */
using UnityEngine;

public partial class TrafficNoRot : MonoBehaviour
{
    private Vector3 position;
}
