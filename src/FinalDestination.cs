/*
 * Marks a goal area and calls GameManager.DestinationManager when the player completes it. With
 * justReach, entering is enough. Otherwise the player must stay inside for stayTime seconds. If
 * reverseParking is also set, the timer starts only when the player enters facing within 45
 * degrees of this object's backward direction. Leaving resets the count.
 */
using UnityEngine;

public class FinalDestination : MonoBehaviour
{
    public bool reverseParking;
    public bool justReach;
    public float stayTime;

    bool startTimer;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
        startTimer = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!startTimer) return;

        timer += Time.deltaTime;

        if (timer >= stayTime)
        {
            // Clearing the flag before reporting means completion is reported only once per stay.
            startTimer = false;
            GameManager.instance.DestinationManager();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (justReach)
            {
                Debug.Log("TriggerEntered");

                GameManager.instance.DestinationManager();
            }
            else
            {
                if (!reverseParking) startTimer = true;
                else
                {
                    Debug.Log( Vector3.Angle(transform.forward * -1, other.transform.forward));

                    // The facing check runs only at the moment of entry, so turning around inside
                    // the area does not start the timer.
                    if ((Vector3.Angle(transform.forward*-1, other.transform.forward) >= 0 && Vector3.Angle(transform.forward * -1, other.transform.forward) < 45) ||
                        (Vector3.Angle(transform.forward * -1, other.transform.forward) > 315 && Vector3.Angle(transform.forward * -1, other.transform.forward) <= 360))
                        startTimer = true;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            startTimer = false;
            timer = 0;
        }
    }
}
