// Stand-in for Unity, written for this project: plain physics. Bodies of mass 1 take forces and gravity
// (a kinematic one keeps no velocity);
// colliders are spheres and axis-aligned boxes at their object's position; contacts push bodies out and
// send OnCollisionEnter; triggers send OnTriggerEnter and OnTriggerExit. No layers, rotation or friction.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool detectCollisions = true;
        public bool useGravity = true;
        internal Vector3 force;

        /// <summary>
        /// Takes no ForceMode and there is no mass field: the sum is applied as an acceleration in
        /// Physics.Step, whereas Unity's AddForce defaults to ForceMode.Force, which divides by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody body => GetComponentInParent<Rigidbody>();
        internal Vector3 center => transform.position;

        // The point of this collider nearest to p (p itself when inside).
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract float RayDistance(Vector3 origin, Vector3 direction);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - center;
            return d.magnitude <= radius ? p : center + d.normalized * radius;
        }

        internal override float RayDistance(Vector3 origin, Vector3 direction)
        {
            Vector3 oc = origin - center;
            float b = Vector3.Dot(oc, direction), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
            return disc < 0 ? float.PositiveInfinity : -b - (float)System.Math.Sqrt(disc);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = center, h = size / 2;
            return new Vector3(System.Math.Clamp(p.x, c.x - h.x, c.x + h.x), System.Math.Clamp(p.y, c.y - h.y, c.y + h.y), System.Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override float RayDistance(Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] c = { center.x, center.y, center.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : float.PositiveInfinity;
        }
    }

    /// <summary>
    /// Carries only distance and point, unlike Unity's RaycastHit, which also gives the collider,
    /// normal, transform and other hit data.
    /// </summary>
    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (c.body == null || c.body.detectCollisions)).ToList();

        /// <summary>
        /// Trigger colliders are always skipped here, unlike Unity, where
        /// Physics.queriesHitTriggers is true by default so triggers are hit; colliders that
        /// contain the origin are skipped in both.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || (c.Closest(origin) - origin).sqrMagnitude < 1e-10f)
                    continue;
                float d = c.RayDistance(origin, dir);
                if (d <= maxDistance && d < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = d, point = origin + dir * d };
            }
            return hitInfo.distance <= maxDistance;
        }

        internal static void Reset() => contacts.Clear();

        // One step: move the bodies, then push them out of what they touch and send the messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody b in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!b.isKinematic)
                {
                    b.velocity += (b.force + (b.useGravity ? gravity : Vector3.zero)) * dt;
                    b.transform.position += b.velocity * dt;
                }
                else
                    b.velocity = Vector3.zero;
                b.force = Vector3.zero;
            }
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.body, rb = b.body;
                    if (ra == rb || !Touch(a, b, out Vector3 normal, out float depth))
                        continue;
                    touching.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first)
                        {
                            Send(a, "OnTriggerEnter", b);
                            Send(b, "OnTriggerEnter", a);
                        }
                        continue;
                    }
                    bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
                    float share = moveA && moveB ? 0.5f : 1f;
                    if (moveA)
                        Push(ra, normal, depth * share);
                    if (moveB)
                        Push(rb, -normal, depth * share);
                    // Sent even when neither body can move (kinematic against kinematic or against
                    // a collider with no body), unlike Unity, whose collision messages need at
                    // least one non-kinematic rigidbody.
                    if (first)
                    {
                        Send(a, "OnCollisionEnter", new Collision { gameObject = rb != null ? rb.gameObject : b.gameObject });
                        Send(b, "OnCollisionEnter", new Collision { gameObject = ra != null ? ra.gameObject : a.gameObject });
                    }
                }
            }
            // Only OnTriggerExit is sent when a pair separates; no OnCollisionExit,
            // OnCollisionStay or OnTriggerStay is sent, unlike Unity.
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            }
            contacts = touching;
        }

        static void Push(Rigidbody body, Vector3 normal, float depth)
        {
            body.transform.position += normal * depth;
            float into = Vector3.Dot(body.velocity, normal);
            if (into < 0)
                body.velocity -= normal * into;
        }

        static void Send(Collider c, string message, object arg)
        {
            c.gameObject.Send(message, arg);
            Rigidbody body = c.body;
            if (body != null && body.gameObject != c.gameObject)
                body.gameObject.Send(message, arg);
        }

        // Whether a and b touch; normal and depth push a out of b.
        static bool Touch(Collider a, Collider b, out Vector3 normal, out float depth)
        {
            if (a is BoxCollider && b is SphereCollider)
            {
                bool t = Touch(b, a, out normal, out depth);
                normal = -normal;
                return t;
            }
            normal = Vector3.up;
            if (a is SphereCollider s)
            {
                Vector3 d = s.center - b.Closest(s.center);
                if (d.sqrMagnitude > 1e-10f || b is SphereCollider)
                {
                    if (b is SphereCollider)
                        d = s.center - b.center;
                    float reach = s.radius + (b is SphereCollider o ? o.radius : 0f);
                    depth = reach - d.magnitude;
                    if (d.sqrMagnitude > 1e-10f)
                        normal = d.normalized;
                    return depth >= -1e-4f;
                }
                depth = BoxDepth(s.center, s.center, (BoxCollider)b, out normal) + s.radius;
                return true;
            }
            BoxCollider box = (BoxCollider)a;
            depth = BoxDepth(box.center - box.size / 2, box.center + box.size / 2, (BoxCollider)b, out normal);
            return depth >= -1e-4f;
        }

        // Overlap of the box min..max with the box b on its shallowest axis, and the way out of b.
        static float BoxDepth(Vector3 min, Vector3 max, BoxCollider b, out Vector3 normal)
        {
            Vector3 bMin = b.center - b.size / 2, bMax = b.center + b.size / 2;
            float[] outPlus = { bMax.x - min.x, bMax.y - min.y, bMax.z - min.z };
            float[] outMinus = { max.x - bMin.x, max.y - bMin.y, max.z - bMin.z };
            float depth = float.PositiveInfinity;
            normal = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                Vector3 axis = new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0);
                if (outPlus[i] < depth) { depth = outPlus[i]; normal = axis; }
                if (outMinus[i] < depth) { depth = outMinus[i]; normal = -axis; }
            }
            return depth;
        }
    }
}
