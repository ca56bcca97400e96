/*
 * Plays the fade tween, then deactivates every listed object; the objects are only hidden, not
 * destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class ExtraObjRemover : MonoBehaviour {
   public GameObject [] ObjectsToRemove;
   public DOTweenAnimation theFade;

   public void CallDestroyer() {
      theFade.DOPlay();
      foreach (GameObject gameObject in ObjectsToRemove) {
         gameObject.SetActive(false);
      }
   }
}
