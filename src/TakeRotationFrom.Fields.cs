/*
 * Adds one private Vector3 field, _targetRotation, to TakeRotationFrom.
 */
using UnityEngine;

public partial class TakeRotationFrom : MonoBehaviour
{
    private Vector3 _targetRotation;
}
