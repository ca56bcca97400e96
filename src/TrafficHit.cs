/*
 * When a Player-tagged collider hits this object, reports a traffic hit to the impact manager,
 * passing TrafficHitPenalty (default 50).
 */
using UnityEngine;

public class TrafficHit : MonoBehaviour
{
    public int TrafficHitPenalty = 50;
    private void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.CompareTag("Player")) 
        {
            ImpactHitsManager.Instance.ObjectHitManager(ObjectHitController.ObjectHitType.Traffic , TrafficHitPenalty);

        }
    }  
}
