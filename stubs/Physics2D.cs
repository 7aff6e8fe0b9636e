// Stand-in for the Unity engine's 2D physics, not the engine: box colliders, bodies that fall and
// stop on solid boxes, trigger and collision messages, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }
    public enum CollisionDetectionMode2D { Discrete, Continuous }
    public enum RigidbodyInterpolation2D { None, Interpolate }

    public class Rigidbody2D : Component
    {
        internal Vector2? moveTo;
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 linearVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
        public bool freezeRotation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        public RigidbodyInterpolation2D interpolation { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>Puts the body at that point on the next physics step.</summary>
        public void MovePosition(Vector2 position) => moveTo = position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        /// <summary>
        /// Only extents are filled, so the centre stays at zero; Unity's bounds are centred on the
        /// collider in world space.
        /// </summary>
        public Bounds bounds => new Bounds { extents = HalfSize };

        internal Vector2 HalfSize
        {
            get
            {
                // Every collider is read as a box here; Unity also has circle, capsule and polygon
                // colliders, which this cast does not handle.
                Vector2 size = ((BoxCollider2D)this).size;
                Vector3 scale = transform.localScale;
                return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            }
        }

        internal Vector2 Min => (Vector2)transform.position - HalfSize;
        internal Vector2 Max => (Vector2)transform.position + HalfSize;

        internal bool Contains(Vector2 p) => p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;

        /// <summary>Whether this box, centred at <paramref name="centre"/>, overlaps the other by more than -margin.</summary>
        internal bool Overlaps(Vector2 centre, Collider2D other, float margin)
        {
            Vector2 d = centre - (Vector2)other.transform.position, h = HalfSize + other.HalfSize;
            return Math.Abs(d.x) < h.x + margin && Math.Abs(d.y) < h.y + margin;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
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
    }

    public struct LayerMask
    {
        // The project's layer names, numbered in the order they are first asked for.
        static readonly List<string> names = new() { "Default" };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// A name not yet known gets the next free number here; Unity returns -1 for a layer that
        /// is not defined in the project.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) =>
            layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        const float Inside = -1e-4f, Touching = 0.01f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D, bool)> contacts = new();

        internal static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().ToList();

        /// <summary>The nearest box on the mask's layers along the segment, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float t0 = 0, t1 = distance;
                if (Clip(origin.x, d.x, c.Min.x, c.Max.x, ref t0, ref t1)
                    && Clip(origin.y, d.y, c.Min.y, c.Max.y, ref t0, ref t1) && t0 < nearest)
                {
                    nearest = t0;
                    Vector2 p = origin + d * t0, q = p - (Vector2)c.transform.position;
                    // A ray that starts inside the box gets the reverse of its direction, as in Unity.
                    Vector2 normal = t0 <= 0 ? d * -1 : Math.Abs(Math.Abs(q.x) - c.HalfSize.x) < Math.Abs(Math.Abs(q.y) - c.HalfSize.y)
                        ? new Vector2(Math.Sign(q.x), 0) : new Vector2(0, Math.Sign(q.y));
                    hit = new RaycastHit2D { collider = c, point = p, normal = normal };
                }
            }
            return hit;
        }

        static bool Clip(float origin, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return origin >= min && origin <= max;
            float a = (min - origin) / d, b = (max - origin) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb.moveTo is Vector2 target) rb.position = target;
                else if (rb.bodyType == RigidbodyType2D.Dynamic && rb.constraints != RigidbodyConstraints2D.FreezeAll)
                    Fall(rb, colliders);
                rb.moveTo = null;
            }

            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a.gameObject != b.gameObject && a.Overlaps(a.transform.position, b, trigger ? Inside : Touching))
                        now.Add((a, b, trigger));
                }
            foreach (var (a, b, trigger) in contacts.Except(now))
                Send(a, b, trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", trigger);
            // Solid contacts get OnCollisionStay2D on every step, the first included, and never
            // OnCollisionEnter2D, and triggers get no OnTriggerStay2D; Unity sends Enter on the
            // first step of a contact and Stay after it.
            foreach (var (a, b, trigger) in now.Where(c => !c.Item3 || !contacts.Contains(c)))
                Send(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionStay2D", trigger);
            contacts = now;
        }

        static void Send(Collider2D a, Collider2D b, string message, bool trigger)
        {
            a.gameObject.SendMessage(message, trigger ? b : new Collision2D { collider = b });
            b.gameObject.SendMessage(message, trigger ? a : new Collision2D { collider = a });
        }

        // Gravity, then the move by velocity, x and y apart; a solid box that the body would enter
        // stops it at its surface, and one that it is already in pushes it out the shortest way.
        static void Fall(Rigidbody2D rb, List<Collider2D> colliders)
        {
            // Bodies stop at other colliders but never push them, and nothing rotates, unlike
            // Unity's solver.
            Vector2 v = rb.linearVelocity + gravity * (rb.gravityScale * Time.deltaTime), p = rb.position;
            Collider2D own = rb.GetComponent<Collider2D>();
            List<Collider2D> solids = own == null || own.isTrigger ? new()
                : colliders.Where(c => !c.isTrigger && c.gameObject != rb.gameObject).ToList();
            Vector2 h = own == null ? Vector2.zero : own.HalfSize;
            foreach (Collider2D c in solids.Where(c => own.Overlaps(p, c, Inside)))
            {
                Vector2 d = p - (Vector2)c.transform.position, depth = h + c.HalfSize;
                depth = new Vector2(depth.x - Math.Abs(d.x), depth.y - Math.Abs(d.y));
                if (depth.x < depth.y) p.x += d.x < 0 ? -depth.x : depth.x;
                else p.y += d.y < 0 ? -depth.y : depth.y;
            }

            var q = new Vector2(p.x + v.x * Time.deltaTime, p.y);
            var hits = solids.Where(c => own.Overlaps(q, c, Inside)).ToList();
            if (hits.Count > 0)
            {
                q.x = v.x > 0 ? hits.Min(c => c.Min.x - h.x) : hits.Max(c => c.Max.x + h.x);
                v.x = 0;
            }
            q.y += v.y * Time.deltaTime;
            hits = solids.Where(c => own.Overlaps(q, c, Inside)).ToList();
            if (hits.Count > 0)
            {
                q.y = v.y > 0 ? hits.Min(c => c.Min.y - h.y) : hits.Max(c => c.Max.y + h.y);
                v.y = 0;
            }
            rb.position = q;
            rb.linearVelocity = v;
        }
    }
}
