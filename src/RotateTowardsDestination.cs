/*
 * Turns this object toward Target each frame after movement has run. It either eases toward the
 * target on the horizontal plane or snaps with LookAt, then calls UpdateRotation on ArrowFrom when
 * it is set.
 */
using UnityEngine;

public class RotateTowardsDestination : MonoBehaviour
{
    public Transform Target;
    public TakeRotationFrom ArrowFrom;
    public bool smooth = true;
    public float damping = 6.0f;

    void Start()
    {
    }

    void LateUpdate()
    {
        if (Target != null)
        {
            if (smooth)
            {
                var rot = Target.position - transform.position;
                // Zeroing y keeps the turn about the vertical axis only, so the object never tilts
                // up or down.
                rot.y = 0;
                var rotation = Quaternion.LookRotation(rot);
                // A Slerp factor of deltaTime times damping closes part of the gap each frame. At
                // 60 fps with damping 6, it covers about a tenth of the remaining angle per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // LookAt keeps height differences, so this branch can pitch the object.
                transform.LookAt(Target);
            }
        
            if (ArrowFrom)
            {
                ArrowFrom.UpdateRotation();
            }
        }


    }
}
