// A plain stand-in for Unity's 2D physics: bodies with gravity that stop against static colliders, triggers, overlaps and rays.
// Colliders are axis-aligned boxes and circles; rotation does not turn them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract Vector2 Extents { get; }

        internal virtual float Distance(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            float x = System.MathF.Max(Mathf.Abs(d.x) - Extents.x, 0), y = System.MathF.Max(Mathf.Abs(d.y) - Extents.y, 0);
            return Mathf.Sqrt(x * x + y * y);
        }

        internal bool Touches(Collider2D other)
        {
            if (other is CircleCollider2D circle)
            {
                return Distance(circle.transform.position) <= circle.radius;
            }
            if (this is CircleCollider2D)
            {
                return other.Touches(this);
            }
            Vector2 d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) <= Extents.x + other.Extents.x && Mathf.Abs(d.y) <= Extents.y + other.Extents.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents => new Vector2(radius, radius);

        internal override float Distance(Vector2 point) => System.MathF.Max(Mathf.Sqrt((point - (Vector2)transform.position).sqrMagnitude) - radius, 0);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => InMask(layerMask).FirstOrDefault(c => c.Distance(point) <= radius);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            foreach (var c in InMask(layerMask))
            {
                Vector2 p = c.transform.position, e = c.Extents;
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, p.x - e.x, p.x + e.x, ref near, ref far) && Slab(origin.y, direction.y, p.y - e.y, p.y + e.y, ref near, ref far))
                {
                    distance = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction, b = (max - origin) / direction;
            near = System.MathF.Max(near, System.MathF.Min(a, b));
            far = System.MathF.Min(far, System.MathF.Max(a, b));
            return near <= far;
        }

        static IEnumerable<Collider2D> InMask(int layerMask) => Engine.Live<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        static bool Meet(Collider2D a, Collider2D b) => a.gameObject != b.gameObject && (a.attachedRigidbody == null || a.attachedRigidbody != b.attachedRigidbody)
            && !ignored.Contains((a.gameObject.layer, b.gameObject.layer));

        internal static void Step()
        {
            var colliders = Engine.Live<Collider2D>().ToList();
            var solids = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            foreach (var body in Engine.Live<Rigidbody2D>().ToList())
            {
                // Gravity is a fixed 9.81 downward times gravityScale, with no Physics2D.gravity
                // setting as Unity has.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                var own = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                // Bodies are stopped only by colliders without a Rigidbody2D, so two bodies pass
                // through each other here, whereas Unity makes dynamic bodies collide.
                Collide(body, own, solids);
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // No Rigidbody2D is needed on either side here, whereas Unity sends no trigger
                    // messages between two colliders when neither has one.
                    if ((a.isTrigger || b.isTrigger) && Meet(a, b) && a.Touches(b))
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in touching.Except(contacts))
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in contacts.Except(touching))
            {
                Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            contacts = touching;
        }

        // Pushes the body out of each static collider it overlaps, along the axis it overlaps least, and stops it on that axis.
        static void Collide(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids)
        {
            foreach (var c in own)
            {
                foreach (var s in solids)
                {
                    Vector2 d = c.transform.position - s.transform.position;
                    var overlap = c.Extents + s.Extents - new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y));
                    if (!Meet(c, s) || overlap.x <= 0 || overlap.y <= 0)
                    {
                        continue;
                    }
                    if (overlap.x < overlap.y)
                    {
                        body.transform.position += new Vector3(d.x < 0 ? -overlap.x : overlap.x, 0, 0);
                        body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, d.y < 0 ? -overlap.y : overlap.y, 0);
                        body.velocity.y = 0;
                    }
                }
            }
        }
    }
}
