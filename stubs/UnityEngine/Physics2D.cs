// Stand-in for Unity's 2D physics: boxes only (a circle as its bounding box), gravity and velocity,
// push-out from colliders without a body, trigger and collision messages, line and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f;
        static Dictionary<(GameObject, GameObject, bool), (Collider2D, Collider2D)> contacts = new Dictionary<(GameObject, GameObject, bool), (Collider2D, Collider2D)>();

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            return Cast(start, end, layerMask);
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 dir = len == 0 ? Vector2.zero : direction * (1 / len);
            return Cast(origin, origin + dir * Math.Max(distance, 0), layerMask);
        }

        static RaycastHit2D Cast(Vector2 a, Vector2 b, int mask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = b - a;
            foreach (Collider2D c in Colliders())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0) continue;
                Box box = BoxOf(c);
                float t0 = 0, t1 = 1;
                if (!Slab(a.x, d.x, box.min.x, box.max.x, ref t0, ref t1) || !Slab(a.y, d.y, box.min.y, box.max.y, ref t0, ref t1)) continue;
                if (t0 < bestT)
                {
                    bestT = t0;
                    float len = (float)Math.Sqrt(d.x * d.x + d.y * d.y);
                    best = new RaycastHit2D { collider = c, point = a + d * t0, distance = t0 * len };
                }
            }
            return best;
        }
        static bool Slab(float start, float dir, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(dir) < 1e-9f) return start >= min && start <= max;
            float u = (min - start) / dir, v = (max - start) / dir;
            if (u > v) { float w = u; u = v; v = w; }
            t0 = Math.Max(t0, u);
            t1 = Math.Min(t1, v);
            return t0 <= t1;
        }

        struct Box { public Vector2 min, max; }
        static Box BoxOf(Collider2D c)
        {
            Vector3 s = c.transform.lossyScale, p = c.transform.position;
            Vector2 half = c is BoxCollider2D b ? new Vector2(b.size.x / 2, b.size.y / 2)
                : new Vector2(((CircleCollider2D)c).radius, ((CircleCollider2D)c).radius);
            half = new Vector2(Math.Abs(half.x * s.x), Math.Abs(half.y * s.y));
            Vector2 center = new Vector2(p.x + c.offset.x * s.x, p.y + c.offset.y * s.y);
            return new Box { min = center - half, max = center + half };
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in World.Live())
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }
        static Rigidbody2D BodyOf(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
            return null;
        }

        internal static void Reset() { contacts.Clear(); }
        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            List<Collider2D> statics = null;
            foreach (GameObject go in World.Live())
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb == null || BodyOf(go.transform.parent) != null) continue;
                rb.velocity = rb.velocity + new Vector2(0, -Gravity * rb.gravityScale * dt) + rb.force * dt;
                rb.force = Vector2.zero;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
                // A fast body moves in steps of at most 0.2 and is pushed out of solid colliders
                // after each, so it cannot pass through a thin one.
                Vector2 move = rb.velocity * dt;
                int steps = (int)Math.Ceiling(Math.Max(Math.Abs(move.x), Math.Abs(move.y)) / 0.2f);
                for (int k = 0; k < Math.Max(steps, 1); k++)
                {
                    go.transform.position = go.transform.position + (Vector3)(move * (1f / Math.Max(steps, 1)));
                    if (steps > 1) Resolve(rb, statics ??= Colliders().Where(c => !c.isTrigger && BodyOf(c.transform) == null).ToList());
                }
            }

            // Messages go once a step for each pair of objects (and kind) that touch, whichever of
            // their colliders meet.
            List<Collider2D> all = Colliders();
            Dictionary<(GameObject, GameObject, bool), (Collider2D, Collider2D)> now = new Dictionary<(GameObject, GameObject, bool), (Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = BodyOf(a.transform), rbB = BodyOf(b.transform);
                    if ((ra == null && rbB == null) || ra == rbB || a.gameObject == b.gameObject) continue;
                    Box ba = BoxOf(a), bb = BoxOf(b);
                    (float px, float py) = Overlap(ba, bb);
                    if (px < -0.001f || py < -0.001f) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null) != (rbB == null))
                        PushOut(ra ?? rbB, ra != null ? ba : bb, ra != null ? bb : ba);
                    if (a.gameObject.id > b.gameObject.id) (a, b) = (b, a);
                    now.TryAdd((a.gameObject, b.gameObject, trigger), (a, b));
                }
            List<Action> messages = new List<Action>();
            foreach (KeyValuePair<(GameObject, GameObject, bool trigger), (Collider2D a, Collider2D b)> kv in now)
            {
                string phase = contacts.ContainsKey(kv.Key) ? "Stay" : "Enter";
                messages.Add(() => Send(kv.Value.a, kv.Value.b, kv.Key.trigger, phase));
            }
            foreach (KeyValuePair<(GameObject, GameObject, bool trigger), (Collider2D a, Collider2D b)> kv in contacts)
                if (!now.ContainsKey(kv.Key) && !kv.Value.a.destroyed && !kv.Value.b.destroyed)
                    messages.Add(() => Send(kv.Value.a, kv.Value.b, kv.Key.trigger, "Exit"));
            contacts = now;
            foreach (Action m in messages) m();
        }

        static (float, float) Overlap(Box a, Box b)
        {
            return (Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y));
        }

        static void Resolve(Rigidbody2D rb, List<Collider2D> statics)
        {
            foreach (Collider2D c in rb.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToList())
                foreach (Collider2D s in statics) PushOut(rb, BoxOf(c), BoxOf(s));
        }

        static void PushOut(Rigidbody2D rb, Box body, Box other)
        {
            (float px, float py) = Overlap(body, other);
            if (px <= 0 || py <= 0) return;
            Transform t = rb.transform;
            if (px < py)
            {
                float sign = body.min.x + body.max.x < other.min.x + other.max.x ? -1 : 1;
                t.position = t.position + new Vector3(sign * px, 0, 0);
                if (rb.velocity.x * sign < 0) rb.velocity.x = 0;
            }
            else
            {
                float sign = body.min.y + body.max.y < other.min.y + other.max.y ? -1 : 1;
                t.position = t.position + new Vector3(0, sign * py, 0);
                if (rb.velocity.y * sign < 0) rb.velocity.y = 0;
            }
        }

        static void Send(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (phase != "Exit" && !(Live(a) && Live(b))) return;
            if (trigger)
            {
                World.SendAll(a.gameObject, "OnTrigger" + phase + "2D", b);
                World.SendAll(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                World.SendAll(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                World.SendAll(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }
    }
}
