/*
 * Stand-in for the Unity engine (written for this project, not Unity's code): 2D physics with box
 * colliders centred on their transforms. Each frame every body moves by its velocity, and when two
 * active colliders begin to overlap, OnTriggerEnter2D goes to the scripts of both objects.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            Vector3 centre = transform.position;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // Boxes stay axis-aligned and unscaled in this stub, while Unity turns and scales a
            // box collider with its transform; boxes whose edges only touch don't count as
            // overlapping.
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };
        public int value;

        /// <summary>A layer's number; a name first asked for gets the next free one.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name with no layer, rather than adding one.
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate(float deltaTime)
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject live in Engine.objects)
            {
                if (live.activeInHierarchy)
                {
                    Rigidbody2D body = live.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        // Bodies move by velocity alone in this stub, with no gravity, mass or
                        // collision response, all of which a dynamic Unity Rigidbody2D has.
                        live.transform.position += (Vector3)(body.velocity * deltaTime);
                    }
                    Collider2D collider = live.GetComponent<Collider2D>();
                    if (collider != null && collider.enabled)
                    {
                        colliders.Add(collider);
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlapping pair triggers here, whereas Unity needs a trigger collider
                    // and a Rigidbody2D on one of the pair; this stub never sends stay or exit
                    // messages.
                    if (a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }

        /// <summary>
        /// The nearest collider on the ray, in creation order among equals; a zero direction asks
        /// what lies at the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length > 0)
            {
                direction = direction * (1 / length);
            }
            var hit = new RaycastHit2D();
            float nearest = float.PositiveInfinity;
            foreach (GameObject live in Engine.objects)
            {
                Collider2D collider = live.activeInHierarchy && (layerMask & (1 << live.layer)) != 0 ? live.GetComponent<Collider2D>() : null;
                float along = collider == null || !collider.enabled ? float.NaN : Along(collider, origin, direction);
                if (along <= distance && along < nearest)
                {
                    nearest = along;
                    hit = new RaycastHit2D { collider = collider, point = origin + direction * along };
                }
            }
            return hit;
        }

        /// <summary>How far along the ray it first meets the box, or NaN where it misses.</summary>
        static float Along(Collider2D collider, Vector2 origin, Vector2 direction)
        {
            if (direction.x == 0 && direction.y == 0)
            {
                return collider.Contains(origin) ? 0 : float.NaN;
            }
            Vector3 centre = collider.transform.position;
            float enter = 0, leave = float.PositiveInfinity;
            float[] from = { origin.x, origin.y }, step = { direction.x, direction.y };
            float[] low = { centre.x - collider.size.x / 2, centre.y - collider.size.y / 2 };
            float[] high = { centre.x + collider.size.x / 2, centre.y + collider.size.y / 2 };
            for (int axis = 0; axis < 2; axis++)
            {
                if (step[axis] == 0)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / step[axis], t2 = (high[axis] - from[axis]) / step[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : float.NaN;
        }
    }
}
