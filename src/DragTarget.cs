/*
 * Lets the mouse drag this object across a plane parallel to the screen at its current camera
 * depth. The grab offset is kept, so the object doesn't jump to the cursor.
 */
using UnityEngine;

public partial class DragTarget : MonoBehaviour
{
    private Transform t;
    private Camera mainCam;

    // Start is called before the first frame update
    void Start()
    {
        t = transform;
        mainCam = Camera.main;
    }

    private void OnMouseDown()
    {
        var screenPosition = Input.mousePosition;
        // The object's screen-space z is reused as the depth, so the cursor maps to a world point
        // at the object's own distance.
        var distance = mainCam.WorldToScreenPoint(t.position).z;
        var worldPositionOfCursor = mainCam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, distance));
        offset = t.position - worldPositionOfCursor;
        
    }

    private void OnMouseDrag()
    {
        var screenPosition = Input.mousePosition;
        var distance = mainCam.WorldToScreenPoint(t.position).z;
        var worldPositionOfCursor = mainCam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, distance));
        t.position = worldPositionOfCursor + offset;

    }
}
