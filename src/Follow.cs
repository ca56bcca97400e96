/*
 * Moves this object toward target with a reusable two-second DOTween move.
 */
using UnityEngine;
using DG.Tweening;

public partial class Follow : MonoBehaviour
{
    public Transform target;

    Tweener tween;

    // ==================================================
    // MONOBEHAVIOUR METHODS --------------------------

    void Start()
    {
        // SetAutoKill(false) keeps the tween after it completes, so that in Update ChangeEndValue
        // can retarget it and restart it from the current position.
        tween = transform.DOMove(target.position, 2).SetAutoKill(false);

        targetLastPos = target.position;
    }

    void Update()
    {
        if (targetLastPos == target.position) {
            return;
        }

        tween.ChangeEndValue(target.position, true).Restart();
        targetLastPos = target.position;
    }
}
