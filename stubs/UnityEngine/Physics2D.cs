// Stand-in for the Unity engine: 2D colliders as axis-aligned boxes, triggers, overlap and raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>
        /// Every collider that is not a box is a 1 by 1 box here, unlike Unity, where each collider
        /// type has its own shape.
        /// </summary>
        internal virtual Vector2 Size => new Vector2(1, 1);

        internal bool Live => !destroyed && enabledSelf && go.inScene && go.activeInHierarchy;

        internal (Vector2 min, Vector2 max) Box
        {
            get
            {
                // The box ignores the transform's rotation and scale, unlike Unity, where a box
                // collider turns and scales with its transform.
                Vector2 centre = (Vector2)transform.position + offset;
                Vector2 half = Size / 2f;
                return (centre - half, centre + half);
            }
        }

        internal bool Contains(Vector2 point)
        {
            var (min, max) = Box;
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        internal Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        /// <summary>
        /// Changes the velocity by force / mass over one fixed step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Engine.FixedStep;

        /// <summary>
        /// The vector turned from this body's local axes into world axes.
        /// </summary>
        public Vector2 GetRelativeVector(Vector2 relativeVector) => transform.rotation * (Vector3)relativeVector;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody2D rigidbody => collider == null ? null : collider.attachedRigidbody;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> collisionPairs = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            triggerPairs.Clear();
            collisionPairs.Clear();
        }

        static List<Collider2D> LiveColliders() => Engine.Components().OfType<Collider2D>().Where(c => c.Live).ToList();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (aMin, aMax) = a.Box;
            var (bMin, bMax) = b.Box;
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
        }

        /// <summary>
        /// One fixed step: bodies move by their velocity, then every pair that starts, goes on or
        /// stops touching hears of it.
        /// </summary>
        internal static void Step(float step)
        {
            // Bodies move only by their velocity, with no gravity and no push-back from solid
            // colliders, unlike Unity, where a dynamic body falls under gravity and is stopped by
            // what it hits.
            foreach (Rigidbody2D body in Engine.Components().OfType<Rigidbody2D>().ToArray())
                if (body.gameObject.activeInHierarchy) body.transform.position += (Vector3)(body.velocity * step);

            List<Collider2D> live = LiveColliders();
            var triggers = new HashSet<(Collider2D, Collider2D)>();
            var collisions = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    (a.isTrigger || b.isTrigger ? triggers : collisions).Add((a, b));
                }

            // Pairs are reported even when neither object has a Rigidbody2D, unlike Unity, which
            // sends trigger and collision messages only when at least one of the two has a
            // Rigidbody2D.
            Report(triggerPairs, triggers, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", false);
            Report(collisionPairs, collisions, "OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D", true);
            triggerPairs = triggers;
            collisionPairs = collisions;
        }

        static void Report(HashSet<(Collider2D, Collider2D)> before, HashSet<(Collider2D, Collider2D)> now,
            string enter, string stay, string exit, bool collision)
        {
            foreach (var pair in now) Tell(pair, before.Contains(pair) ? stay : enter, collision);
            foreach (var pair in before)
                if (!now.Contains(pair)) Tell(pair, exit, collision);
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message, bool collision)
        {
            object toA = collision ? new Collision2D { collider = pair.b } : (object)pair.b;
            object toB = collision ? new Collision2D { collider = pair.a } : (object)pair.a;
            if (!pair.a.destroyed) Engine.SendToObject(pair.a.gameObject, message, toA);
            if (!pair.b.destroyed) Engine.SendToObject(pair.b.gameObject, message, toB);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return LiveColliders().Where(c =>
            {
                var (min, max) = c.Box;
                float dx = point.x - Mathf.Clamp(point.x, min.x, max.x);
                float dy = point.y - Mathf.Clamp(point.y, min.y, max.y);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        /// <summary>
        /// The nearest box on the mask's layers that the ray meets within distance; a ray that
        /// starts inside a box hits it at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Box;
                float tMin = 0f, tMax = distance;
                Vector2 normal = -dir;
                bool missed = false;
                for (int axis = 0; axis < 2 && !missed; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(d) < 1e-7f)
                    {
                        missed = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tMin)
                    {
                        tMin = t1;
                        normal = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
                    }
                    tMax = Math.Min(tMax, t2);
                    missed = tMin > tMax;
                }
                if (missed || tMin >= bestT) continue;
                bestT = tMin;
                best = new RaycastHit2D { collider = c, point = origin + dir * tMin, normal = normal, distance = tMin };
            }
            return best;
        }
    }
}
