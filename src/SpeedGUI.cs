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
		// The current car is looked up each frame.
		car = GameManager.instance.VehicleSpecsInstance.GetComponent<RCC_CarControllerV3>();
		// Speed is floored, so 59.9 shows 59.
		speedText.text = Mathf.FloorToInt(car.speed).ToString ();

	}
}
