/*
 * Turns this object into a one-shot player trigger: on contact it enables a separate explosion
 * object, pushes nearby rigidbodies outward, then hands itself to the Exploder singleton to be
 * broken apart.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour
{

    public GameObject ExplosionObj;
    public GameObject Mesh;
    private Collider _collider;

    public float ExplosionRadius, ExplosionPower;

    public int ExplosionDamage;

    // Start is called before the first frame update
    void Start()
    {
        _collider = GetComponent<Collider>();
        // The collider must be a trigger or OnTriggerEnter never fires, so a solid collider is
        // switched over here.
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
            ExplosionObj.SetActive(true);
            explode();
            Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(gameObject);
        }
    }

    void explode()
    {
        Vector3 pos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(pos, ExplosionRadius);

        Debug.Log("EXplosionWAS CALSSED");

        foreach (Collider hit in colliders)
        {
            // Looking in parents lets a hit on a child collider still reach the body's Rigidbody.
            Rigidbody rb = hit.GetComponentInParent<Rigidbody>();
            if (rb != null)
            {
                // The final argument 3 is the upwards modifier, which lifts the push as well as
                // spreading it.
                rb.AddExplosionForce(ExplosionPower, pos, ExplosionRadius, 3);
            }
        }
    }


}
