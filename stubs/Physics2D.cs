// Stand-in for the Unity engine, written from this project's calls: 2D bodies, box and circle
// colliders, overlap queries and collision messages. Not Unity's code; plain physics in world units.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
            => velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    // A box of the given size around its object's position.
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The box keeps this size whatever the transform's scale, unlike Unity, where a collider
        /// grows with its object's scale.
        /// </summary>
        public Vector2 size = new Vector2(1f, 1f);
        internal Vector2 center => transform.position;
        internal virtual Vector2 half => size / 2f;

        internal virtual float Distance(Vector2 point) => BoxDistance(point, center, half);

        internal virtual bool Crosses(Vector2 a, Vector2 b)
        {
            float enter = 0f, leave = 1f;
            float[] from = { a.x, a.y }, along = { b.x - a.x, b.y - a.y }, low = { center.x - half.x, center.y - half.y }, high = { center.x + half.x, center.y + half.y };
            for (int i = 0; i < 2; i++)
            {
                if (along[i] == 0f)
                {
                    if (from[i] < low[i] || from[i] > high[i]) return false;
                    continue;
                }
                float t1 = (low[i] - from[i]) / along[i], t2 = (high[i] - from[i]) / along[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave;
        }

        internal virtual bool OverlapsBox(Vector2 boxCenter, Vector2 boxHalf)
            => Math.Abs(center.x - boxCenter.x) <= half.x + boxHalf.x && Math.Abs(center.y - boxCenter.y) <= half.y + boxHalf.y;

        internal bool Overlaps(Collider2D other)
            => other is CircleCollider2D circle ? Distance(circle.center) <= circle.radius : OverlapsBox(other.center, other.half);

        internal static float BoxDistance(Vector2 point, Vector2 boxCenter, Vector2 boxHalf)
            => new Vector2(Math.Max(Math.Abs(point.x - boxCenter.x) - boxHalf.x, 0f), Math.Max(Math.Abs(point.y - boxCenter.y) - boxHalf.y, 0f)).magnitude;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 half => new Vector2(radius, radius);
        internal override float Distance(Vector2 point) => Math.Max((point - center).magnitude - radius, 0f);
        internal override bool OverlapsBox(Vector2 boxCenter, Vector2 boxHalf) => BoxDistance(center, boxCenter, boxHalf) <= radius;

        internal override bool Crosses(Vector2 a, Vector2 b)
        {
            Vector2 along = b - a;
            float length = Vector2.Dot(along, along);
            float t = length == 0f ? 0f : Math.Clamp(Vector2.Dot(center - a, along) / length, 0f, 1f);
            return (a + along * t - center).magnitude <= radius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        private const float friction = 0.4f;
        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Pair(layer1, layer2));
            else ignored.Remove(Pair(layer1, layer2));
        }

        private static (int, int) Pair(int a, int b) => (Math.Min(a, b), Math.Max(a, b));

        private static List<Collider2D> Colliders(int layerMask = -1) => Engine.Active()
            .SelectMany(o => o.components.OfType<Collider2D>())
            .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Colliders(layerMask).Where(c => c.Distance(point) <= radius).ToArray();
        /// <summary>
        /// The angle is ignored and the box is always axis-aligned, unlike Unity, which rotates the
        /// box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) => Colliders(layerMask).FirstOrDefault(c => c.OverlapsBox(point, size / 2f));
        /// <summary>
        /// Gives the first matching collider in object order, not the one nearest to start as Unity
        /// does.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => new RaycastHit2D { collider = Colliders(layerMask).FirstOrDefault(c => c.Crosses(start, end)) };

        // Bodies fall, move and come to rest on colliders that have no body (the ground); then
        // pairs of colliders that begin to touch get OnCollisionEnter2D.
        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            List<Collider2D> ground = all.Where(c => c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                if (body.constraints == RigidbodyConstraints2D.FreezeAll)
                {
                    body.velocity = Vector2.zero;
                    continue;
                }
                body.velocity += gravity * body.gravityScale * dt;
                Collider2D own = body.GetComponent<Collider2D>();
                float oldBottom = own ? own.center.y - own.half.y : 0f;
                body.transform.position += (Vector3)(body.velocity * dt);
                // Bodies land only on body-less colliders, from above, whatever their layers,
                // unlike Unity, which also stops bodies against each other and on other sides and
                // skips ignored layer pairs.
                Collider2D below = own && body.velocity.y <= 0f ? ground.FirstOrDefault(g =>
                    Math.Abs(g.center.x - own.center.x) < g.half.x + own.half.x
                    && own.center.y - own.half.y < g.center.y + g.half.y
                    && oldBottom >= g.center.y + g.half.y - 0.01f) : null;
                if (below)
                {
                    body.transform.position += new Vector3(0f, below.center.y + below.half.y - (own.center.y - own.half.y));
                    float slow = friction * -gravity.y * body.gravityScale * dt;
                    body.velocity = new Vector2(Math.Abs(body.velocity.x) <= slow ? 0f : body.velocity.x - Math.Sign(body.velocity.x) * slow, 0f);
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer)) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
    }
}
