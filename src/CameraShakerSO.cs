/*
 * Asset storing shake settings, replayed on the shared EZCameraShake instance whenever ShakeCamera
 * is called.
 */
using UnityEngine;

[CreateAssetMenu]
public class CameraShakerSO : ScriptableObject
{
    [Range(0f, 10f)]
    public float ShakeMagnitude;
    [Range(0f, 10f)]
    public float ShakeRoughness;
    [Range(0f, 2f)]
    public float ShakeTimeIN;
    [Range(0f, 2f)]
    public float ShakeTimeOUT;

    public void ShakeCamera()
    {
        // Arguments go as magnitude, roughness, fade-in time, fade-out time.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(ShakeMagnitude, ShakeRoughness, ShakeTimeIN, ShakeTimeOUT);
    }
}
