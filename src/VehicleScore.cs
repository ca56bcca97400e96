/*
 * Holds the car controller, a DriftManager reference taken from its singleton at Start, and public
 * flags for airborne, high-speed and drifting state.
 */
using UnityEngine;

public class VehicleScore : MonoBehaviour
{
    
    public RCC_CarControllerV3 carControllerV3;

    public DriftManager _scoreManager;

    public bool airborneNow = false;
    
    public bool HighSpeed = false;

    public bool driftingNow = false;

    private void Start() {
        _scoreManager = DriftManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate() {
    }
}
