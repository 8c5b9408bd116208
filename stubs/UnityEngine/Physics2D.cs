// Stand-in for the engine's 2D physics (UnityEngine): Rigidbody2D, colliders as axis-aligned boxes, raycasts, gravity, landing, triggers, layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        /// <summary>
        /// The velocity changes at once by force divided by mass times a fixed 0.02 seconds; Unity
        /// applies the force during the next physics step with the actual fixed time step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force / mass * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = Size;
                return new Bounds(transform.position + Vector3.Scale(s, offset), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y)));
            }
        }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 Size => size; }
    public class CapsuleCollider2D : Collider2D { public Vector2 size = new Vector2(0.5f, 1f); internal override Vector2 Size => size; }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static IEnumerable<T> Active<T>() where T : Component =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).Where(c => !(c is Behaviour b) || b.enabled);

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
        static IEnumerable<RaycastHit2D> Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Active<Collider2D>())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = c.bounds;
                float minX = b.min.x - radius, maxX = b.max.x + radius, minY = b.min.y - radius, maxY = b.max.y + radius;
                float t0 = 0, t1 = distance;
                if (d == Vector2.zero)
                {
                    float cx = Mathf.Clamp(origin.x, b.min.x, b.max.x), cy = Mathf.Clamp(origin.y, b.min.y, b.max.y);
                    if ((new Vector2(cx, cy) - origin).sqrMagnitude > radius * radius) continue;
                    t1 = 0;
                }
                else if (!Slab(origin.x, d.x, minX, maxX, ref t0, ref t1) || !Slab(origin.y, d.y, minY, maxY, ref t0, ref t1)) continue;
                Vector2 p = origin + d * t0;
                yield return new RaycastHit2D { collider = c, point = p, distance = t0 };
            }
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) =>
            Cast(origin, 0, direction, distance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) =>
            Cast(origin, radius, direction, distance, layerMask).OrderBy(h => h.distance).ToArray();

        internal static void Step(float dt)
        {
            List<Collider2D> cols = Active<Collider2D>().ToList();
            Dictionary<Collider2D, Rigidbody2D> body = cols.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (Rigidbody2D rb in Active<Rigidbody2D>().ToList())
            {
                if (rb.bodyType != RigidbodyType2D.Dynamic) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                Vector2 move = rb.velocity * dt;
                // Only downward motion onto the top of a non-trigger box is stopped; sideways and
                // upward moves pass through colliders, unlike Unity's solver, which resolves
                // contacts in every direction.
                if (move.y < 0)
                {
                    List<Bounds> own = cols.Where(c => !c.isTrigger && body[c] == rb).Select(c => c.bounds).ToList();
                    Vector3 pos = rb.transform.position;
                    float bottom = own.Count > 0 ? own.Min(b => b.min.y) : pos.y;
                    float left = (own.Count > 0 ? own.Min(b => b.min.x) : pos.x) + move.x, right = (own.Count > 0 ? own.Max(b => b.max.x) : pos.x) + move.x;
                    float? top = null;
                    foreach (Collider2D c in cols)
                    {
                        if (c.isTrigger || body[c] == rb) continue;
                        Bounds b = c.bounds;
                        if (b.max.x >= left && b.min.x <= right && bottom >= b.max.y - 0.01f && bottom + move.y < b.max.y && (top == null || b.max.y > top)) top = b.max.y;
                    }
                    // Landing clears the whole velocity, horizontal too, whereas in Unity
                    // horizontal motion goes on, slowed only by friction.
                    if (top != null) { move.y = top.Value + 0.01f - bottom; rb.velocity = Vector2.zero; } // rests at the contact offset above
                }
                rb.transform.position += (Vector3)move;
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer))) continue;
                    Rigidbody2D ra = body[a], rb = body[b];
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            // Only enter and exit messages are sent; Unity also sends OnTriggerStay2D for every
            // pair that keeps touching.
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToList()) { Tell(a, "OnTriggerExit2D", b); Tell(b, "OnTriggerExit2D", a); }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)).ToList()) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
            touching = now;
        }
        static void Tell(Collider2D c, string message, Collider2D other)
        {
            if (c == null) return;
            Rigidbody2D rb = c.attachedRigidbody;
            foreach (GameObject g in rb != null && rb.gameObject != c.gameObject ? new[] { c.gameObject, rb.gameObject } : new[] { c.gameObject })
                foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) if (mb != null) Engine.Send(mb, message, other);
        }
        // The layer collision matrix of the project's physics settings: ignored pairs send no trigger messages.
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static (int, int) Pair(int a, int b) => a < b ? (a, b) : (b, a);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { if (ignore) ignored.Add(Pair(layer1, layer2)); else ignored.Remove(Pair(layer1, layer2)); }
        internal static void Clear() { touching.Clear(); ignored.Clear(); gravity = new Vector2(0, -9.81f); }
    }
}
