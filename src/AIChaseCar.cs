/*
 * Three seconds after Start, enables the AI car controller and sets it to chase the transform of
 * the currently selected player vehicle.
 */
using UnityEngine;

public class AIChaseCar : MonoBehaviour {
	public RCC_AICarController AiCarController;

	private void Start() {
		Invoke("chaseCar", 3f);
	}

	private void chaseCar() {
		AiCarController.enabled = true;
		AiCarController._AIType = RCC_AICarController.AIType.ChaseTarget;

		AiCarController.targetChase =
			GameManager.instance.vehicleArray[PlayerPrefsManager.GetSelectedVehicle()].transform;
		CancelInvoke("chaseCar");
	}
}
