/*
 * While a Player-tagged collider is inside this trigger, the script deactivates the AI object and
 * sets isSomethingFront; on exit it reverses both. Entering also plays the horn, with a
 * three-second cooldown run by the Horn coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TrafficNoRot : MonoBehaviour
{
    public Transform AI;
    public Transform raycastPoint;
    public AudioClip crash;
    public AudioClip horn;


    [HideInInspector]
    public bool isSomethingFront;
    

    AudioSource audSource;
    bool isCarMoving = true;
    bool hornDelay;

    // Start is called before the first frame update
    void Start()
    {
        position = transform.position;
        // Requires an AudioSource on this object for the horn.
        audSource = GetComponent<AudioSource>();
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isSomethingFront = true;
            AI.gameObject.SetActive(false);
            isCarMoving = false;

            // hornDelay stays true until Horn's three-second wait ends, so repeated entries within
            // that window stay silent.
            if (hornDelay == false)
            {
                audSource.PlayOneShot(horn, 1f);
                hornDelay = true;
                StartCoroutine(Horn());
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isSomethingFront = false;
            isCarMoving = true;
            AI.gameObject.SetActive(true);
        }
    }

    IEnumerator Horn()
    {
        yield return new WaitForSeconds(3f);
        hornDelay = false;
    }
}
