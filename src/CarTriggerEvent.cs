/*
 * When a collider tagged Player enters this trigger, reads the car controller on it or a parent
 * and fires exactly one of four UnityEvents, chosen in a fixed priority: drifting, then speed
 * above RequiredSpeed, then airborne, else NormalEnter.
 */
using UnityEngine;
using UnityEngine.Events;

public class CarTriggerEvent : MonoBehaviour {

    public float RequiredSpeed;
    public UnityEvent NormalEnter;
    public UnityEvent Drifting;
    public UnityEvent HighSpeed;
    public UnityEvent Airtime; 

    void OnTriggerEnter(Collider other)
    {
        if (isPlayer(other))
        {
            // Order matters: with RequiredSpeed 80, a car drifting at 100 fires only Drifting,
            // never HighSpeed.
            if (other.GetComponentInParent<RCC_CarControllerV3>().driftingNow)
            {
                Drifting.Invoke();
            } else if (other.GetComponentInParent<RCC_CarControllerV3>().speed > RequiredSpeed)
            {
                HighSpeed.Invoke();
            }
            else if (other.GetComponentInParent<RCC_CarControllerV3>().airborneNow)
            {
                Airtime.Invoke();
            } else
            {
                NormalEnter.Invoke();
            }
           
        }
        
    }

    bool isPlayer(Collider _other)
    {
        if(_other.tag == "Player")
        {
            return true;
        } else
        {
            return false;
        }
    }
}
