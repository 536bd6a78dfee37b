// Stand-in for the Unity engine: physics queries and events on plain boxes. Each frame's physics
// step sends the trigger and collision messages for the boxes that start, go on, or stop touching;
// Raycast answers with the same boxes. Nothing here moves a body: the car controller does that.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Tests colliders as world-aligned boxes that enclose each rotated box, so overlaps and ray
    /// hits on turned boxes can be looser than Unity's exact shapes; colliders without a box, such
    /// as wheel colliders, never touch anything or get hit.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        /// <summary>The world-space box this collider fills, or false when it has none.</summary>
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            Vector3 r = transform.right * half.x, u = transform.up * half.y, f = transform.forward * half.z;
            var extent = new Vector3(Mathf.Abs(r.x) + Mathf.Abs(u.x) + Mathf.Abs(f.x),
                Mathf.Abs(r.y) + Mathf.Abs(u.y) + Mathf.Abs(f.y), Mathf.Abs(r.z) + Mathf.Abs(u.z) + Mathf.Abs(f.z));
            Vector3 c = transform.TransformPoint(center);
            min = c - extent;
            max = c + extent;
            return true;
        }
    }

    public class WheelCollider : Collider
    {
        public float brakeTorque;
        public float radius = 0.35f;
        public float suspensionDistance = 0.2f;

        /// <summary>
        /// Always reports no ground contact and an empty hit, whereas Unity reports the contact
        /// point while the wheel touches the ground.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return false; }
    }

    public struct WheelHit { public Vector3 point; }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
        public float mass = 1f;

        /// <summary>
        /// The position is ignored and only velocity changes, where Unity also adds the torque of
        /// an off-centre force.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Colliders()
        {
            return Runtime.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (!a.Box(out var amin, out var amax) || !b.Box(out var bmin, out var bmax)) return false;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        /// <summary>Scripts on a collider's object and on its rigidbody's object hear its events.</summary>
        static void Tell(Collider c, string message, object arg)
        {
            Runtime.SendToObject(c.gameObject, message, arg);
            var rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Runtime.SendToObject(rb.gameObject, message, arg);
        }

        internal static void Step()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                bool entered = !touching.Contains((a, b));
                if (trigger)
                {
                    string message = entered ? "OnTriggerEnter" : "OnTriggerStay";
                    Tell(a, message, b);
                    Tell(b, message, a);
                }
                else if (entered)
                {
                    // Only the entering contact is sent; Unity also sends OnCollisionStay and
                    // OnCollisionExit, which never reach scripts here.
                    Tell(a, "OnCollisionEnter", new Collision { collider = b });
                    Tell(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerExit", b);
                    Tell(b, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        }

        /// <summary>The nearest solid (non-trigger) box the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                if (c.isTrigger || !c.Box(out var min, out var max)) continue;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Mathf.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                }
                if (miss || enter > exit || enter <= 0f || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
            }
            return hitInfo.collider != null;
        }
    }
}
