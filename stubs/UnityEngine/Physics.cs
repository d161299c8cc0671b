// Stand-in for Unity's physics (not the real engine): axis-aligned boxes and spheres, ray and overlap
// queries, gravity that comes to rest on the collider below, and trigger enter/exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual float Distance(Vector3 p) => 0f;
        internal virtual float? Ray(Vector3 o, Vector3 d, out Vector3 normal) { normal = Vector3.zero; return null; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box is always axis-aligned and its size is used as given, unlike Unity, whose bounds
        /// enclose the box as the transform rotates and scales it.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), size);

        internal override float Distance(Vector3 p)
        {
            Bounds b = bounds;
            return (Vector3.Max(b.min, Vector3.Min(p, b.max)) - p).magnitude;
        }

        // A ray that starts strictly inside misses; one that starts on the surface hits at 0.
        internal override float? Ray(Vector3 o, Vector3 d, out Vector3 normal)
        {
            Bounds b = bounds;
            normal = Vector3.zero;
            const float eps = 1e-4f;
            if (o.x > b.min.x + eps && o.x < b.max.x - eps && o.y > b.min.y + eps && o.y < b.max.y - eps && o.z > b.min.z + eps && o.z < b.max.z - eps) return null;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < b.min[i] - eps || o[i] > b.max[i] + eps) return null;
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = Vector3.zero;
                    normal[i] = d[i] > 0 ? -1 : 1;
                }
                tmax = Math.Min(tmax, t2);
            }
            if (tmax < Math.Max(tmin, 0f) - eps) return null;
            return Math.Max(tmin, 0f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2);

        internal override float Distance(Vector3 p) => Math.Max(0f, (p - transform.TransformPoint(center)).magnitude - radius);

        internal override float? Ray(Vector3 o, Vector3 d, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center), oc = o - c;
            normal = Vector3.zero;
            if (oc.magnitude < radius - 1e-4f) return null;
            float b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - radius * radius);
            if (disc < 0) return null;
            float t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            if (-b + (float)Math.Sqrt(disc) < 0) return null;
            normal = (o + d * t - c).normalized;
            return t;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Moves at once, whereas Unity applies the move in the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion q) => transform.rotation = q;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        /// <summary>
        /// Triggers are always skipped, and the default mask of -1 takes every layer, unlike Unity,
        /// whose defaults let queries hit triggers and leave out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float? t = c.Ray(origin, d, out Vector3 n);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { point = origin + d * t.Value, normal = n, distance = t.Value, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -1) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(position) <= radius).ToArray();

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return b.Distance(s.transform.TransformPoint(s.center)) <= s.radius;
            if (b is SphereCollider) return Overlap(b, a);
            Bounds x = a.bounds, y = b.bounds;
            for (int i = 0; i < 3; i++)
                if (x.max[i] < y.min[i] || y.max[i] < x.min[i]) return false;
            return true;
        }

        // One physics step: gravity and resting for rigidbodies, then trigger messages for pairs that
        // began or stopped overlapping.
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in Host.SceneObjects().SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                body.velocity += gravity * dt;
                Collider own = body.GetComponent<Collider>();
                Vector3 next = body.position + body.velocity * dt;
                // Only landing on a collider below is handled; sideways and upward moves pass
                // through colliders, unlike Unity's rigidbodies.
                if (own != null && body.velocity.y <= 0)
                {
                    Bounds b = own.bounds;
                    float bottom = b.min.y, drop = next.y - body.position.y, rest = float.NegativeInfinity;
                    foreach (Collider c in colliders)
                    {
                        if (c.isTrigger || c.attachedRigidbody == body) continue;
                        Bounds o = c.bounds;
                        bool above = b.max.x > o.min.x && b.min.x < o.max.x && b.max.z > o.min.z && b.min.z < o.max.z;
                        if (above && o.max.y <= bottom + 0.01f && o.max.y > bottom + drop) rest = Math.Max(rest, o.max.y);
                    }
                    if (rest > float.NegativeInfinity)
                    {
                        next.y = body.position.y + (rest - bottom);
                        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
                }
                body.position = next;
            }

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Overlap(a, b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b)) && !touching.Contains((b, a))) Message(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && !a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Message(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Message(Collider a, Collider b, string message)
        {
            // Only the two colliders' own objects get the message, unlike Unity, which also sends
            // it to the object holding the attached rigidbody.
            foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>()) Host.Send(mb, message, b);
            foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) Host.Send(mb, message, a);
        }
    }
}
