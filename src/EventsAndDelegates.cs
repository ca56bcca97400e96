/*
 * Two static, parameterless events, unit spawn and unit destroy, that components such as rotThis
 * and wayPointEvent subscribe to. The raise methods skip the call when nothing is subscribed. Each
 * instance raises the spawn event once, five seconds after Start.
 */
using UnityEngine;

public class EventsAndDelegates : MonoBehaviour {
    public static event UnitEventHandler onUnitSpawn;
    public static event UnitEventHandler onUnitDestroy;
  
    public delegate void UnitEventHandler();

    public static void UnitSpawn() {
        if (onUnitSpawn != null) {
            onUnitSpawn();
        }
    }

    public static void DestroySpawn() {
        if (onUnitDestroy != null)
            onUnitDestroy();
    }

    private void Start() {
        Invoke(nameof(RaiseUnitSpawn), 5f);
    }

    // Invoke calls instance methods only, so this one raises the static event.
    private void RaiseUnitSpawn() {
        UnitSpawn();
    }
}
