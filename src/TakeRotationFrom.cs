/*
 * Gives this object a world rotation that is purely around Z, equal to RotationSnatcher's negated
 * local Y angle; for example, Y 30 gives Z −30.
 */
using UnityEngine;

public partial class TakeRotationFrom : MonoBehaviour {
	public Transform RotationSnatcher;

	public void UpdateRotation () {
		_targetRotation = new Vector3(0, 0, -RotationSnatcher.localRotation.eulerAngles.y);
		transform.rotation = Quaternion.Euler(_targetRotation);
	}
	
}
