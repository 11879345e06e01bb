// Stand-in for the Unity engine: a plain 2D physics of bodies, circle and box colliders and triggers,
// written from the game's calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector2 force) { velocity = velocity + force / mass * Time.deltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Vector2 Center { get { return transform.position; } }
        /// <summary>
        /// Extents ignore the transform's scale and rotation, which Unity applies to collider
        /// shapes.
        /// </summary>
        internal virtual Vector2 Half { get { return new Vector2(0, 0); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half { get { return new Vector2(radius, radius); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half { get { return size / 2; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c, point, radius)).ToArray();
        }

        private static List<Collider2D> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => !c.removed).ToList();
        }

        private static bool Touches(Collider2D c, Vector2 p, float r)
        {
            if (c is CircleCollider2D circle)
            {
                Vector2 d = c.Center - p;
                return d.x * d.x + d.y * d.y < (circle.radius + r) * (circle.radius + r);
            }
            Vector2 h = c.Half, o = c.Center;
            float dx = p.x - Math.Clamp(p.x, o.x - h.x, o.x + h.x), dy = p.y - Math.Clamp(p.y, o.y - h.y, o.y + h.y);
            return dx * dx + dy * dy < r * r;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return Touches(b, a.Center, ca.radius);
            if (b is CircleCollider2D cb) return Touches(a, b.Center, cb.radius);
            Vector2 d = a.Center - b.Center, s = a.Half + b.Half;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y;
        }

        internal static void Clear() { contacts.Clear(); }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            List<Rigidbody2D> bodies = Engine.ActiveObjects().SelectMany(go => go.components.OfType<Rigidbody2D>()).Where(b => !b.removed).ToList();
            foreach (Rigidbody2D b in bodies)
            {
                if (!b.isKinematic) b.velocity = b.velocity + gravity * b.gravityScale * dt;
                b.transform.position = b.transform.position + (Vector3)(b.velocity * dt);
            }
            foreach (Rigidbody2D b in bodies.Where(b => !b.isKinematic))
                foreach (Collider2D own in b.gameObject.components.OfType<Collider2D>().Where(c => !c.isTrigger && !c.removed))
                    foreach (Collider2D wall in all)
                    {
                        Rigidbody2D wb = wall.GetComponent<Rigidbody2D>();
                        if (wall.isTrigger || wall.gameObject == b.gameObject || (wb != null && !wb.isKinematic)) continue;
                        PushOut(b, own, wall);
                    }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Engine.Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                Engine.Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Engine.Send(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                Engine.Send(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
            }
            contacts = now;
        }

        private static void PushOut(Rigidbody2D b, Collider2D own, Collider2D wall)
        {
            Vector2 d = own.Center - wall.Center, s = own.Half + wall.Half;
            float ox = s.x - Math.Abs(d.x), oy = s.y - Math.Abs(d.y);
            if (ox <= 0 || oy <= 0) return;
            if (ox < oy)
            {
                float dir = d.x < 0 ? -1 : 1;
                b.transform.position = b.transform.position + new Vector3(dir * ox, 0, 0);
                if (b.velocity.x * dir < 0) b.velocity.x = 0;
            }
            else
            {
                float dir = d.y < 0 ? -1 : 1;
                b.transform.position = b.transform.position + new Vector3(0, dir * oy, 0);
                if (b.velocity.y * dir < 0) b.velocity.y = 0;
            }
        }
    }
}
