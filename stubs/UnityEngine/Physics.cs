// Stand-in for the Unity engine: plain 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Colliders on an object with a Rigidbody2D never block here, so two bodies pass through
        /// each other, unlike Unity, where two dynamic bodies collide.
        /// </summary>
        internal bool Solid => isActiveAndEnabled && !isTrigger && GetComponent<Rigidbody2D>() == null;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            const float eps = 0.0001f;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 - eps
                && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2 - eps;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        HashSet<Collider2D> triggers = new HashSet<Collider2D>();

        internal override void Cloned() => triggers = new HashSet<Collider2D>();

        /// <summary>Moves one axis at a time, pushed out of solid colliders, then reports the triggers
        /// it has newly entered.</summary>
        internal void Step(float dt, List<Collider2D> colliders)
        {
            velocity.y -= 9.81f * gravityScale * dt;
            var self = GetComponent<Collider2D>();
            for (int axis = 0; axis < 2; axis++)
            {
                float move = (axis == 0 ? velocity.x : velocity.y) * dt;
                Vector3 p = transform.position;
                if (axis == 0) p.x += move; else p.y += move;
                transform.position = p;
                if (self == null || !self.isActiveAndEnabled) continue;
                foreach (Collider2D c in colliders)
                {
                    if (move == 0 || !c.Solid || !self.Overlaps(c)) continue;
                    Vector3 q = transform.position, o = c.transform.position;
                    if (axis == 0)
                    {
                        q.x = o.x - Math.Sign(move) * (c.size.x + self.size.x) / 2;
                        velocity.x = 0;
                    }
                    else
                    {
                        q.y = o.y - Math.Sign(move) * (c.size.y + self.size.y) / 2;
                        velocity.y = 0;
                    }
                    transform.position = q;
                }
            }
            if (self == null) return;
            var now = new HashSet<Collider2D>();
            foreach (Collider2D c in colliders)
                if (c.isTrigger && c.isActiveAndEnabled && self.isActiveAndEnabled && c != self && self.Overlaps(c)) now.Add(c);
            // Only entering a trigger is reported in this stub; Unity also sends OnTriggerStay2D
            // and OnTriggerExit2D.
            foreach (Collider2D c in now)
                if (!triggers.Contains(c))
                {
                    foreach (Component s in c.gameObject.components.ToArray())
                        if (s is MonoBehaviour m && m.isActiveAndEnabled) Engine.Call(m, "OnTriggerEnter2D", self);
                    foreach (Component s in gameObject.components.ToArray())
                        if (s is MonoBehaviour m && m.isActiveAndEnabled) Engine.Call(m, "OnTriggerEnter2D", c);
                }
            triggers = now;
        }
    }

    public static class Physics2D
    {
        static List<Collider2D> All() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = All();
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body) body.Step(dt, colliders);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in All())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 o = c.transform.position;
                float dx = Math.Max(Math.Abs(point.x - o.x) - c.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - o.y) - c.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Renderer { }

    /// <summary>
    /// Treated as one box of size at its transform position in this stub, unlike Unity, which
    /// shapes it from the painted tiles.
    /// </summary>
    public class TilemapCollider2D : Collider2D { }
}
