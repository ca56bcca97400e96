// Plain stand-ins (renderer-side effects) for EZCameraShake, Exploder, CinemaDirector and bl_Hud: they keep the state the scripts change.
using System;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        static CameraShaker instance;
        public static CameraShaker Instance => instance != null ? instance : instance = new GameObject("CameraShaker").AddComponent<CameraShaker>();

        public int shakeCount;
        public float lastMagnitude;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Only counts the call and keeps its magnitude; no camera moves here, unlike
        /// EZCameraShake, which shakes the camera.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakeCount++;
            lastMagnitude = magnitude;
        }
    }
}

namespace Exploder
{
    public class ExploderObject
    {
        // The pieces would replace the object, so it is hidden.
        public void ExplodeObject(GameObject obj)
        {
            obj.SetActive(false);
        }
    }
}

namespace Exploder.Utils
{
    public static class ExploderSingleton
    {
        public static readonly ExploderObject ExploderInstance = new ExploderObject();
    }
}

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public bool isPlaying;
        public bool skipped;

        /// <summary>
        /// Only sets the two flags; nothing plays here, unlike CinemaDirector.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            skipped = false;
        }

        public void Skip()
        {
            isPlaying = false;
            skipped = true;
        }
    }
}

[Serializable]
public class HudInfo
{
    public bool ShowDynamically = true;
}

public class bl_Hud : MonoBehaviour
{
    public HudInfo HudInfo = new HudInfo();
    public bool shown;

    public void Show()
    {
        shown = true;
    }

    public void Hide()
    {
        shown = false;
    }
}
