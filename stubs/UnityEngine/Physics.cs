// Stand-in for the Unity engine: physics on axis-aligned boxes (rotation turns no collider), with gravity,
// impulses, push-out from solid colliders, contact messages and the queries that src/ calls. The queries see
// solid colliders only; triggers take part in contacts alone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        internal static Bounds Box(Transform t, Vector3 size)
        {
            var s = Vector3.Scale(size, t.lossyScale);
            return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds => Box(transform, size);
    }

    // A 2D box: it takes no part in 3D contacts or queries.
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => Collider.Box(transform, new Vector3(size.x, size.y, 0));
    }

    /// <summary>
    /// Only two of Unity's four modes: Force and Acceleration are absent.
    /// </summary>
    public enum ForceMode { Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        internal Vector3 impulse;

        // An impulse waits for the next physics step; a velocity change applies at once. Mass is 1.
        public void AddForce(Vector3 value, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange)
                velocity += value;
            else
                impulse += value;
        }
    }

    /// <summary>
    /// Carries only the other object, unlike Unity's Collision, which also has contact points,
    /// relative velocity and the colliders involved.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // How near two boxes count as touching, and a cast's hit as within its distance.
        const float Touch = 1e-3f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => GameObject.Active().SelectMany(g => g.components.OfType<Collider>()).ToList();

        static IEnumerable<Collider> Solids() => Colliders().Where(c => !c.isTrigger);

        static bool HasBody(Collider c) => c.GetComponent<Rigidbody>() != null;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            BoxCast(origin, new Vector3(), direction, out hitInfo, Quaternion.identity, maxDistance);

        // Sweeps the box along direction; a collider that the box starts inside is ignored.
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction / Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            // orientation is ignored, so the swept box stays axis-aligned, whereas Unity turns it
            // by orientation.
            var start = new Bounds(center, halfExtents * 2);
            foreach (var c in Solids())
            {
                var b = c.bounds;
                if (Overlap(start, b, 0) > 0)
                    continue;
                float near = 0, far = maxDistance + Touch;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float lo = b.min[i] - halfExtents[i], hi = b.max[i] + halfExtents[i];
                    if (direction[i] == 0)
                    {
                        if (center[i] <= lo || center[i] >= hi)
                            far = -1;
                        continue;
                    }
                    float t1 = (lo - center[i]) / direction[i], t2 = (hi - center[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Triggers are left out here, whereas Unity's OverlapSphere returns triggers too while
        /// Physics.queriesHitTriggers is true, its default.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Solids().Where(c =>
        {
            float d = 0;
            for (int i = 0; i < 3; i++)
            {
                float v = Mathf.Clamp(position[i], c.bounds.min[i], c.bounds.max[i]) - position[i];
                d += v * v;
            }
            return d <= radius * radius;
        }).ToArray();

        // The least overlap of two boxes over the three axes, widened by slack; 0 or less where they are apart.
        static float Overlap(Bounds a, Bounds b, float slack)
        {
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
                least = Math.Min(least, Math.Min(a.max[i] - b.min[i], b.max[i] - a.min[i]) + slack);
            return least;
        }

        internal static void Step(float dt)
        {
            var bodies = GameObject.Active().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
            foreach (var rb in bodies)
            {
                if (rb.useGravity)
                    rb.velocity += gravity * dt;
                rb.velocity += rb.impulse;
                rb.impulse = new Vector3();
                rb.transform.position += rb.velocity * dt;
            }

            var all = Colliders();
            // Bodies are pushed out only from solid colliders that have no Rigidbody. Unlike in
            // Unity, two bodies pass through each other and only trade contact messages.
            foreach (var rb in bodies)
                foreach (var mine in all.Where(c => c.gameObject == rb.gameObject && !c.isTrigger))
                    foreach (var wall in all.Where(c => !c.isTrigger && !HasBody(c)))
                        PushOut(rb, mine.bounds, wall.bounds);

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && (HasBody(all[i]) || HasBody(all[j])) && Overlap(all[i].bounds, all[j].bounds, Touch) >= 0)
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                Send(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                Send(pair, "Exit");
            contacts = now;
        }

        // Moves the body out of the wall along the axis of least overlap and stops it on that axis.
        static void PushOut(Rigidbody rb, Bounds a, Bounds b)
        {
            int axis = 0;
            float push = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                if (up <= 0 || down <= 0)
                    return;
                float p = up < down ? up : -down;
                if (Math.Abs(p) < Math.Abs(push))
                {
                    push = p;
                    axis = i;
                }
            }
            var position = rb.transform.position;
            position[axis] += push;
            rb.transform.position = position;
            var velocity = rb.velocity;
            velocity[axis] = 0;
            rb.velocity = velocity;
        }

        static void Send((Collider, Collider) pair, string phase)
        {
            var (a, b) = pair;
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase, b);
                Engine.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase, new Collision { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollision" + phase, new Collision { gameObject = a.gameObject });
            }
        }
    }
}
