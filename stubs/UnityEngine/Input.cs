// Stands in for the Unity engine's input, camera and screen: plain stand-in; the host sets keys, mouse buttons and the mouse position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
        static GameObject mouseTarget;

        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => mHeld[button];
        public static bool GetMouseButtonDown(int button) => mDown[button];
        public static bool GetMouseButtonUp(int button) => mUp[button];

        // host: press or release a key / mouse button (0 left, 1 right, 2 middle)
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed && held.Remove(key)) up.Add(key);
        }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mHeld[button]) mDown[button] = true;
            else if (!pressed && mHeld[button]) mUp[button] = true;
            mHeld[button] = pressed;
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear();
            Array.Clear(mHeld); Array.Clear(mDown); Array.Clear(mUp);
            mouseTarget = null; mousePosition = Vector3.zero;
            Physics.Reset();
        }

        // left button: OnMouseDown on the collider under the cursor, OnMouseDrag while held, OnMouseUp at release
        internal static void FrameUpdate()
        {
            if (mDown[0])
            {
                mouseTarget = null;
                Camera cam = Camera.main;
                if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit hit, cam.farClipPlane))
                {
                    mouseTarget = hit.collider.gameObject;
                    mouseTarget.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (mouseTarget != null && mHeld[0]) mouseTarget.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
            if (mUp[0] && mouseTarget != null)
            {
                GameObject t = mouseTarget; mouseTarget = null;
                if (t != null) t.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); Array.Clear(mDown); Array.Clear(mUp);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// The new size takes effect at once and the fullscreen flag is ignored, whereas Unity
        /// applies a resolution change only after the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    // Perspective camera looking along its transform's forward; screen origin at the bottom left, z = depth in world units.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float th = TanHalf, w = Screen.width * 0.5f, h = Screen.height * 0.5f;
            if (Math.Abs(l.z) < 1e-9f) return new Vector3(w, h, 0);
            return new Vector3(w + l.x / (l.z * th * aspect) * w, h + l.y / (l.z * th) * h, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float th = TanHalf, w = Screen.width * 0.5f, h = Screen.height * 0.5f;
            Vector3 l = new Vector3((s.x - w) / w * th * aspect * s.z, (s.y - h) / h * th * s.z, s.z);
            return transform.position + transform.rotation * l;
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }
}
