/*
 * A fuel pickup trigger that refills the tank of the player's VehicleSpecs when touched. It also
 * shows "Got Fuel" and a treasure counter, then breaks apart AncestorObject through Exploder.
 */
using UnityEngine;

public class FuelBox : MonoBehaviour
{
    private Collider _collider;
    public GameObject AncestorObject;
    // Start is called before the first frame update
    void Start()
    {
        _collider = GetComponent<Collider>();
        if (_collider.isTrigger)
        {
            return;
        }
        _collider.isTrigger = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Requires a VehicleSpecs on the player collider or one of its parents.
            other.GetComponentInParent<VehicleSpecs>().FillTank();
            FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Got Fuel");
            // Shows the counter as found over total, for example "2 / 5".
            FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal, PlayerPrefsManager.GetHitTreasureCount().ToString() + " / " + PlayerPrefsManager.GetTotalTreasure().ToString());
            Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);
        }
    }


}
