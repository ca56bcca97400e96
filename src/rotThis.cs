/*
 * Subscribes to the static spawn event at Start and unsubscribes on destroy, so a destroyed object
 * leaves no handler behind. When the event fires, it plays this object's DOTween animation.
 * EventCaller raises the spawn or the destroy event for every subscriber.
 */
using UnityEngine;

public class rotThis : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        EventsAndDelegates.onUnitSpawn += rotateThis;
    }

    private void OnDestroy() {
        EventsAndDelegates.onUnitSpawn -= rotateThis;
    }

    public void EventCaller(bool on) {
        if (on) {
            EventsAndDelegates.UnitSpawn();
            Debug.Log( "WORKING" );
            
        }
        else {
            EventsAndDelegates.DestroySpawn();
            Debug.Log("WORKING");
        }
    }

     private void rotateThis() {
         GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
     }
}
