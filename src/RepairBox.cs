/*
 * Pickup that repairs the player's car on contact. Start turns the collider into a trigger. When a
 * Player enters, the car is repaired, a reward message shows, AncestorObject is exploded and the
 * treasure counter text is refreshed.
 */
using UnityEngine;

public class RepairBox : MonoBehaviour
{
    private Collider _collider;
    public GameObject AncestorObject;
    private void Start()
    {
        _collider = GetComponent<Collider>();
        // Already a trigger, so there is nothing to change.
        if (_collider.isTrigger)
        {
            return;
        }

        _collider.isTrigger = true;

    }
    /// <summary>
    /// There is no once-only latch, so every new Player trigger entry repeats all four steps.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // GetComponentInParent checks the collider's own GameObject first and then searches
            // upward, so the tagged collider may be a child of the car.
            other.GetComponentInParent<VehicleSpecs>().RepairCar();
            FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Car Repaired");
            Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);
            FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal, PlayerPrefsManager.GetHitTreasureCount()+ " / " + PlayerPrefsManager.GetTotalTreasure());
        }
    }
}
