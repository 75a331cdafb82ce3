// Stand-in for the Unity engine: a small 2D physics of axis-aligned boxes, with gravity, bodies
// pushed out of static colliders, enter messages and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves active bodies by gravity and velocity, pushes them out of boxes without a Rigidbody2D,
    /// then sends enter messages only for pairs not touching on the previous Step.
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Center => transform.position;

        /// <summary>
        /// Half extents ignore the transform's rotation, so a turned box stays axis-aligned here,
        /// unlike Unity, which turns the box with its transform.
        /// </summary>
        internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Mass is ignored here, as if every body weighed 1, unlike Unity, which divides the
            // force by the body's mass in both modes.
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        private const float Gravity = -9.81f;
        // Boxes this close still touch, so a body resting on the ground stays one contact.
        private const float Margin = 0.005f;
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The nearest collider the segment meets; a collider holding the origin is skipped.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D c in Colliders())
            {
                Vector2 min = c.Center - c.Half;
                Vector2 max = c.Center + c.Half;
                if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y)
                {
                    continue;
                }
                float enter = 0f;
                float exit = distance;
                Slab(ref enter, ref exit, origin.x, d.x, min.x, max.x);
                Slab(ref enter, ref exit, origin.y, d.y, min.y, max.y);
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        internal static void Step()
        {
            List<BoxCollider2D> colliders = Colliders();
            // Only boxes without a Rigidbody2D push bodies out, so two bodies pass through each
            // other here, unlike Unity, where dynamic bodies collide.
            List<BoxCollider2D> walls = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y += Gravity * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                foreach (BoxCollider2D own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    foreach (BoxCollider2D wall in walls)
                    {
                        PushOut(body, own, wall);
                    }
                }
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i];
                    BoxCollider2D b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
                    {
                        continue;
                    }
                    Vector2 gap = a.Center - b.Center;
                    Vector2 reach = a.Half + b.Half;
                    if (Math.Abs(gap.x) < reach.x + Margin && Math.Abs(gap.y) < reach.y + Margin && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            contacts = touching;

            // Unity also sends stay and exit messages, which this stub never raises.
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        private static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (self.isTrigger || other.isTrigger)
                {
                    behaviour.Send("OnTriggerEnter2D", other);
                }
                else
                {
                    behaviour.Send("OnCollisionEnter2D", new Collision2D(other.gameObject));
                }
            }
        }

        // Out along the shallower axis, losing the velocity along it.
        private static void PushOut(Rigidbody2D body, BoxCollider2D own, BoxCollider2D wall)
        {
            Vector2 gap = own.Center - wall.Center;
            float dx = own.Half.x + wall.Half.x - Math.Abs(gap.x);
            float dy = own.Half.y + wall.Half.y - Math.Abs(gap.y);
            if (dx <= 0 || dy <= 0)
            {
                return;
            }
            if (dx < dy)
            {
                body.transform.position += new Vector3(gap.x < 0 ? -dx : dx, 0, 0);
                body.velocity.x = 0;
            }
            else
            {
                body.transform.position += new Vector3(0, gap.y < 0 ? -dy : dy, 0);
                body.velocity.y = 0;
            }
        }

        private static void Slab(ref float enter, ref float exit, float origin, float direction, float min, float max)
        {
            if (direction == 0)
            {
                if (origin < min || origin > max)
                {
                    exit = -1;
                }
                return;
            }
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
        }

        private static List<BoxCollider2D> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
        }
    }
}
