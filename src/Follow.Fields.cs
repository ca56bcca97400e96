/*
 * Declares a private Vector3 targetLastPos field for the Follow MonoBehaviour.
 */
using UnityEngine;

public partial class Follow : MonoBehaviour
{
    private Vector3 targetLastPos;
}
