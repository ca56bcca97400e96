/*
 * Sends target around the five waypoints along a closed CatmullRom curve, looping forever at
 * constant speed. The target faces slightly ahead along the path as it moves.
 */
using UnityEngine;
using DG.Tweening;

public class Paths : MonoBehaviour {

    public Transform target;

    public PathType pathType = PathType.CatmullRom;

    Vector3[] waypoints = new Vector3[] {
        new Vector3(4, 2, 6),
        new Vector3(8, 6, 14),
        new Vector3(4, 6, 14),
        new Vector3(0, 6, 6),
        new Vector3(-3, 0, 0)
    };

    void Start () {
        // Arguments: a four-second duration, full 3D movement, path resolution 10, and a red gizmo
        // colour.
        Tween t = target.DOPath(waypoints, 4, pathType, PathMode.Full3D, 10, Color.red)
            .SetOptions(true, AxisConstraint.Y, AxisConstraint.X)
            .SetLookAt(0.001f);


        t.SetEase(Ease.Linear).SetLoops(-1);
	}
	
}
