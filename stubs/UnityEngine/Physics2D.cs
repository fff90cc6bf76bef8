// Stand-in for Unity's 2D physics: box and circle colliders placed by their transforms (axis-aligned,
// no rotation), Physics2D.OverlapCircleAll, and trigger enter/stay/exit messages sent once a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract partial class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 WorldCenter()
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
        }

        internal abstract Vector2 WorldHalfSize();

        /// <summary>Radius in world units for a circle, or -1 for a box.</summary>
        internal virtual float WorldRadius()
        {
            return -1f;
        }

        internal bool OverlapsCircle(Vector2 center, float radius)
        {
            Vector2 c = WorldCenter();
            float r = WorldRadius();
            if (r >= 0f) return (center - c).sqrMagnitude < (radius + r) * (radius + r);
            Vector2 h = WorldHalfSize();
            float dx = Math.Max(Math.Abs(center.x - c.x) - h.x, 0f);
            float dy = Math.Max(Math.Abs(center.y - c.y) - h.y, 0f);
            return dx * dx + dy * dy < radius * radius;
        }

        internal bool Overlaps(Collider2D other)
        {
            float r = other.WorldRadius();
            if (r >= 0f) return OverlapsCircle(other.WorldCenter(), r);
            if (WorldRadius() >= 0f) return other.OverlapsCircle(WorldCenter(), WorldRadius());
            Vector2 a = WorldCenter(), ha = WorldHalfSize();
            Vector2 b = other.WorldCenter(), hb = other.WorldHalfSize();
            return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y;
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 WorldHalfSize()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
        }
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 WorldHalfSize()
        {
            float r = WorldRadius();
            return new Vector2(r, r);
        }

        /// <summary>As in Unity, the larger of the x and y scales scales the radius.</summary>
        internal override float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public partial class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>Every enabled collider on an active object, triggers included, whose shape meets the circle
        /// and whose layer is in the mask; in hierarchy order.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.OverlapsCircle(point, radius)) hits.Add(c);
            }
            return hits.ToArray();
        }
    }

    /// <summary>Trigger messages: the engine's frame loop calls Step once a frame, after FixedUpdate.</summary>
    public static class Physics2DSimulation
    {
        private static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();

        /// <summary>For each pair of enabled colliders on active objects, at least one a trigger, whose shapes
        /// overlap: OnTriggerEnter2D on the first frame, OnTriggerStay2D while they overlap, OnTriggerExit2D when
        /// they stop (or one is disabled or destroyed), to both objects that are still there.</summary>
        public static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new Dictionary<long, Collider2D[]>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    if (!a.Overlaps(b)) continue;
                    now[Key(a, b)] = new[] { a, b };
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                Send(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var pair in before)
            {
                if (!now.ContainsKey(pair.Key)) Send(pair.Value, "OnTriggerExit2D");
            }
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        private static void Send(Collider2D[] pair, string method)
        {
            Collider2D a = pair[0], b = pair[1];
            if (a && a.gameObject.activeInHierarchy) Engine.SendMessageToBehaviours(a.gameObject, method, b);
            if (b && b.gameObject.activeInHierarchy) Engine.SendMessageToBehaviours(b.gameObject, method, a);
        }
    }
}
