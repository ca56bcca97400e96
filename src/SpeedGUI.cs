using TMPro;
using UnityEngine;

public class SpeedGUI : MonoBehaviour
{
	public TextMeshProUGUI speedText;
	public TextMeshProUGUI gearText;
	RCC_CarControllerV3 car;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The car is looked up the first time it is missing, then cached.
		if (!car)
			car = GameManager.instance.VehicleSpecsInstance.GetComponent<RCC_CarControllerV3>();
		// Speed is floored, so 59.9 shows 59.
		speedText.text = Mathf.FloorToInt(car.speed).ToString ();

	}
}
