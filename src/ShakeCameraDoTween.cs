using UnityEngine;
using DG.Tweening;
public class ShakeCameraDoTween : MonoBehaviour
{
    public Camera camera;
    // Start is called before the first frame update
    void Start()
    {
        // Two-second shake with strength 2, vibrato 5 and randomness 45, with positions snapped to
        // whole values.
        camera.DOShakePosition(2f, 2f, 5, 45f, true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
