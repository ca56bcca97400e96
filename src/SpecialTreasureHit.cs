/*
 * Forces this object's collider to be a trigger at Start. When a Player-tagged collider enters it,
 * the script reports a treasure hit worth 10000 to the impact manager. It then shows a reward
 * message and a found-out-of-total count of special treasures, and deactivates AncestorObject.
 */
using UnityEngine;

public class SpecialTreasureHit : MonoBehaviour
{
    private Collider _collider;
    public GameObject AncestorObject;
    
    // Start is called before the first frame update
    void Start()
    {
        // Requires a Collider on this object; the early return leaves an existing trigger
        // untouched.
        _collider = GetComponent<Collider>();
        if (_collider.isTrigger)
            return;
        _collider.isTrigger = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ImpactHitsManager.Instance.ObjectHitManager(ObjectHitController.ObjectHitType.Treasure, 10000);
            FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward , "Found Hidden Reward, Congrates + 10000 coins!!"); 
            FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal,
                PlayerPrefsManager.GetHitSPTreasureCount().ToString() + " / " + PlayerPrefsManager.GetTotalSPTreasure().ToString());
            AncestorObject.SetActive(false);
        }
    }
}
