/*
 * Empty marker whose SelectionBase attribute makes Scene view clicks select this object.
 */
using UnityEngine;

[SelectionBase]
public class SelectBase : MonoBehaviour {

}
