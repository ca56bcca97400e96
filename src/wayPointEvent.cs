/*
 * Plays this object's DOTween path and animation forward when the spawn event fires, and backward
 * when the destroy event fires. It subscribes at Start and unsubscribes on destroy. It needs both
 * a DOTweenPath and a DOTweenAnimation component.
 */
using UnityEngine;
using DG.Tweening;

public class wayPointEvent : MonoBehaviour
{
    private void Start()
    {
        EventsAndDelegates.onUnitSpawn += WaypointMovement;
        EventsAndDelegates.onUnitDestroy += WaypointMovementBack;
    }

    private void OnDestroy() {
        EventsAndDelegates.onUnitSpawn -= WaypointMovement;
        EventsAndDelegates.onUnitDestroy -= WaypointMovementBack;
    }

    private void WaypointMovement() {
        GetComponent<DOTweenPath>().DOPlay();
        GetComponent<DOTweenAnimation>().DOPlay();
    }

    private void WaypointMovementBack() {
        GetComponent<DOTweenPath>().DOPlayBackwards();
        GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }
}
