// Stand-in for the Unity engine: 2D bodies, box colliders, triggers and queries, one step a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        Vector2? target;

        public void MovePosition(Vector2 position) { target = position; }

        public void AddForce(Vector2 force)
        {
            // Mass is always taken as 1 here; Unity divides the force by the body's mass.
            velocity = velocity + force * Engine.Step;
        }

        internal void Step()
        {
            if (target.HasValue)
            {
                transform.position = target.Value;
                target = null;
                return;
            }
            velocity = velocity + Physics2D.gravity * (gravityScale * Engine.Step);
            transform.position = transform.position + (Vector3)(velocity * Engine.Step);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual Vector2 Min { get { return transform.position; } }
        internal virtual Vector2 Max { get { return transform.position; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        Vector2 Center { get { Vector3 s = transform.localScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
        /// <summary>
        /// The box ignores rotation and stays axis-aligned, while Unity's BoxCollider2D turns with
        /// its transform.
        /// </summary>
        Vector2 Half { get { Vector3 s = transform.localScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
        internal override Vector2 Min { get { return Center + -Half; } }
        internal override Vector2 Max { get { return Center + Half; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders(int layerMask = -1)
        {
            return Engine.Live<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            return a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y;
        }

        internal static void Simulate()
        {
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                body.Step();
                foreach (Collider2D mine in body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                {
                    foreach (Collider2D wall in all.Where(c => !c.isTrigger && c.Body != body).OrderBy(c => c.Body == null).Where(c => Overlap(mine, c)))
                    {
                        PushOut(body, mine, wall);
                    }
                }
            }
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.Body, rb = b.Body;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Overlap(a, b))
                    {
                        now.Add(Tuple.Create(a, b));
                    }
                }
            }
            // Only OnTriggerEnter2D is sent. Unity also sends OnTriggerStay2D and OnTriggerExit2D,
            // and OnCollisionEnter2D for solid contacts, none of which this stub sends.
            foreach (Tuple<Collider2D, Collider2D> pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                Engine.Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                Engine.Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
            }
            touching = now;
        }

        static void PushOut(Rigidbody2D body, Collider2D mine, Collider2D wall)
        {
            float left = mine.Max.x - wall.Min.x, right = wall.Max.x - mine.Min.x;
            float down = mine.Max.y - wall.Min.y, up = wall.Max.y - mine.Min.y;
            float least = new[] { left, right, down, up }.Min();
            Vector2 move = least == up ? new Vector2(0, up) : least == down ? new Vector2(0, -down) : least == left ? new Vector2(-left, 0) : new Vector2(right, 0);
            body.transform.position = body.transform.position + (Vector3)move;
            if (move.x != 0)
            {
                body.velocity = new Vector2(0, body.velocity.y);
            }
            else
            {
                // Resting on it, friction 0.4 (Unity's default material) slows the sliding.
                float x = Math.Abs(body.velocity.x) - (move.y > 0 ? 0.4f * -gravity.y * body.gravityScale * Engine.Step : 0);
                body.velocity = new Vector2(Math.Sign(body.velocity.x) * Math.Max(0, x), 0);
            }
        }

        // Without a mask, every layer but 2, Ignore Raycast.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D c in Colliders(layerMask))
            {
                // near and far are measured in multiples of direction, so distance and
                // hit.distance match Unity's world units only when direction has length 1.
                float near = 0f, far = distance;
                if (Slab(origin.x, direction.x, c.Min.x, c.Max.x, ref near, ref far) && Slab(origin.y, direction.y, c.Min.y, c.Max.y, ref near, ref far) && near < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = near };
                }
            }
            return best;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                float x = Math.Max(c.Min.x, Math.Min(point.x, c.Max.x)), y = Math.Max(c.Min.y, Math.Min(point.y, c.Max.y));
                return (x - point.x) * (x - point.x) + (y - point.y) * (y - point.y) <= radius * radius;
            }).ToArray();
        }
    }
}
