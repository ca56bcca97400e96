/*
 * Declares a private Vector3 offset field for the DragTarget MonoBehaviour.
 */
using UnityEngine;

public partial class DragTarget : MonoBehaviour
{
    private Vector3 offset;
}
