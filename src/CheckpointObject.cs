/*
 * Any collider entering this trigger makes the parent's Checkpoint advance.
 */
using UnityEngine;

[SelectionBase]
public class CheckpointObject : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        transform.parent.GetComponent<Checkpoint>().ChangeCheckpoint();
    }


}
