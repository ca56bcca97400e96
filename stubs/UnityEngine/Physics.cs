// Stands in for the Unity engine's physics (colliders, rigidbodies, raycasts, trigger and collision messages): plain stand-in, no physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Collider : Component
    {
        bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal bool Live => this != null && enabledValue && gameObject.activeInHierarchy;
        internal virtual bool Overlaps(Collider o) => bounds.Intersects(o.bounds);
        /// <summary>
        /// Box colliders are tested by their world axis-aligned bounds, so a rotated box is hit
        /// over a larger region than in Unity, which tests the oriented box itself.
        /// </summary>
        internal virtual bool Raycast(Ray ray, float max, out float dist) => bounds.IntersectRay(ray, out dist) && !bounds.Contains(ray.origin) && dist <= max;
        internal virtual float SqrDistance(Vector3 p) => bounds.SqrDistance(p);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        // world axis-aligned box around the rotated, scaled box
        public override Bounds bounds
        {
            get
            {
                Transform t = transform; Quaternion q = t.rotation; Vector3 s = t.lossyScale;
                Vector3 h = Vector3.Scale(size, s) * 0.5f, ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
                Vector3 e = new Vector3(
                    Math.Abs(ax.x * h.x) + Math.Abs(ay.x * h.y) + Math.Abs(az.x * h.z),
                    Math.Abs(ax.y * h.x) + Math.Abs(ay.y * h.y) + Math.Abs(az.y * h.z),
                    Math.Abs(ax.z * h.x) + Math.Abs(ay.z * h.y) + Math.Abs(az.z * h.z));
                return new Bounds(t.position + q * Vector3.Scale(center, s), e * 2f);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal Vector3 WorldCenter => transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale);
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2 * WorldRadius));
        internal override bool Overlaps(Collider o)
        {
            float r = WorldRadius;
            if (o is SphereCollider s) { float d = r + s.WorldRadius; return (WorldCenter - s.WorldCenter).sqrMagnitude <= d * d; }
            return o.SqrDistance(WorldCenter) <= r * r;
        }
        internal override float SqrDistance(Vector3 p) { float d = Math.Max(0, (p - WorldCenter).magnitude - WorldRadius); return d * d; }
        internal override bool Raycast(Ray ray, float max, out float dist)
        {
            dist = 0; Vector3 oc = ray.origin - WorldCenter; float r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            if (c <= 0) return false; // starts inside: not hit, as in Unity
            float disc = b * b - c;
            if (disc < 0) return false;
            dist = -b - (float)Math.Sqrt(disc);
            return dist >= 0 && dist <= max;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1, drag, angularDrag = 0.05f;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += mode switch { ForceMode.Force => force * (dt / mass), ForceMode.Acceleration => force * dt, ForceMode.Impulse => force / mass, _ => force };
        }
        // Pushes away from the centre (lowered by upwardsModifier), linearly weaker out to the radius; nothing beyond it.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition; float dist = d.magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            Vector3 dir = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            if (dir == Vector3.zero) dir = Vector3.up;
            float f = explosionRadius > 0 ? explosionForce * (1 - dist / explosionRadius) : explosionForce;
            AddForce(dir * f, mode);
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.Live) list.Add(c);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default; bool any = false;
            foreach (Collider c in LiveColliders())
                if (c.Raycast(ray, maxDistance, out float d) && (!any || d < hitInfo.distance))
                {
                    any = true;
                    // The normal points from the collider's bounds centre to the hit point, not
                    // along the surface as in Unity; a ray hitting a wide flat box near its edge
                    // gets a slanted normal.
                    Vector3 p = ray.GetPoint(d), n = p - c.bounds.center;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = p, normal = n.normalized };
                }
            return any;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var list = new List<Collider>();
            foreach (Collider c in LiveColliders()) if (c.SqrDistance(position) <= radius * radius) list.Add(c);
            return list.ToArray();
        }

        internal static void Reset() { touching.Clear(); }

        internal static void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            // Bodies only coast on their velocity here: gravity is not applied even with
            // useGravity, and overlapping bodies are not pushed apart, unlike Unity's solver.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb == null || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity != Vector3.zero)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
            List<Collider> cols = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.GetInstanceID() > b.GetInstanceID()) { Collider t = a; a = b; b = t; }
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody) continue; // parts of one body
                    // Pairs are recorded even when neither collider has a rigidbody, whereas Unity
                    // sends trigger and collision messages only when at least one rigidbody is
                    // involved.
                    now.Add((a, b));
                }
            var began = new List<(Collider, Collider)>(); var ended = new List<(Collider, Collider)>();
            foreach (var p in now) if (!touching.Contains(p)) began.Add(p);
            foreach (var p in touching) if (!now.Contains(p)) ended.Add(p);
            touching = now;
            // Only OnTriggerExit is sent for ended pairs, and no Stay messages are sent at all;
            // Unity also sends OnCollisionExit and the Stay messages.
            foreach (var (a, b) in ended)
            {
                // as in Unity, a collider that was disabled, destroyed or deactivated sends no exit
                if (!a.Live || !b.Live || !(a.isTrigger || b.isTrigger)) continue;
                Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a);
            }
            foreach (var (a, b) in began)
            {
                if (!a.Live || !b.Live) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); if (b.Live && a.Live) Send(b, "OnTriggerEnter", a); continue; }
                Vector3 va = Velocity(a), vb = Velocity(b);
                Send(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
                if (b.Live && a.Live) Send(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
            }
        }

        static Vector3 Velocity(Collider c) { Rigidbody r = c.attachedRigidbody; return r != null ? r.velocity : Vector3.zero; }

        // to the collider's object, and to its rigidbody's object if that is another one
        static void Send(Collider self, string message, object arg)
        {
            Rigidbody rb = self.attachedRigidbody;
            GameObject body = rb != null ? rb.gameObject : null;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body != self.gameObject && body.activeInHierarchy) body.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
