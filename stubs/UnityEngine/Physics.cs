// A stand-in for the Unity engine: plain top-down physics (no gravity, no bounce), circle
// colliders, contacts and casts, written from what src/ calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Degrees per second.</summary>
        public float angularVelocity;
        internal float rotation;

        public Vector2 position => transform.position;

        /// <summary>Mass 1: the force over one step changes the velocity.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }

        /// <summary>Inertia 1: the torque over one step, in radians, turned into degrees per second.</summary>
        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.deltaTime * 180f / (float)System.Math.PI;
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            var arm = position - this.position;
            AddTorque(arm.x * force.y - arm.y * force.x);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>The one collider shape: every collider is a circle at its object's position.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public Vector2 point;

        internal RaycastHit2D(CircleCollider2D collider, Vector2 point)
        {
            this.collider = collider;
            rigidbody = collider.GetComponent<Rigidbody2D>();
            this.point = point;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            touching.Clear();
            ignored.Clear();
        }

        /// <summary>Moves every body, then sends contact messages for each pair that begins to overlap.</summary>
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.rotation += body.angularVelocity * Time.deltaTime;
            }
            var colliders = Object.FindObjectsOfType<CircleCollider2D>();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = ((Collider2D)colliders[i], (Collider2D)colliders[j]);
                    // Radii are compared as set, without the object's scale, which Unity applies
                    // to a circle collider.
                    if (ignored.Contains(pair) || Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) >= colliders[i].radius + colliders[j].radius)
                    {
                        continue;
                    }
                    overlapping.Add(pair);
                    if (!touching.Contains(pair))
                    {
                        began.Add(pair);
                    }
                }
            }
            touching = overlapping;
            // Only entering is reported, with no Stay or Exit messages, even for pairs where
            // neither object has a Rigidbody2D, and solid colliders are left overlapping. Unity
            // sends Stay and Exit, needs a Rigidbody2D on one side and pushes solid colliders
            // apart.
            foreach (var (a, b) in began)
            {
                Contact(a, b);
                Contact(b, a);
            }
        }

        static void Contact(Collider2D self, Collider2D other)
        {
            if (self.isTrigger || other.isTrigger)
            {
                PlayerLoop.Send(self.gameObject, "OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                PlayerLoop.Send(self.gameObject, "OnCollisionEnter2D", new Collision2D(other.gameObject), SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>Hits each collider whose circle comes within the radius of the segment, nearest first.</summary>
        static RaycastHit2D[] Cast(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            var end = origin + direction.normalized * distance;
            var hits = new List<(float, RaycastHit2D)>();
            foreach (var collider in Object.FindObjectsOfType<CircleCollider2D>())
            {
                Vector2 center = collider.transform.position;
                Vector2 nearest = Physics.Nearest(origin, end, center);
                float gap = Vector2.Distance(nearest, center);
                if (gap <= collider.radius + radius)
                {
                    var point = gap > collider.radius ? center + (nearest - center).normalized * collider.radius : nearest;
                    hits.Add((Vector2.Distance(origin, nearest), new RaycastHit2D(collider, point)));
                }
            }
            return hits.OrderBy(h => h.Item1).Select(h => h.Item2).ToArray();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            return Cast(origin, 0, direction, distance);
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            return Cast(origin, radius, direction, distance);
        }

        /// <summary>The colliders under the ray's x, y, nearest along z first.</summary>
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
        {
            return Object.FindObjectsOfType<CircleCollider2D>()
                .Where(c => Vector2.Distance(c.transform.position, ray.origin) <= c.radius)
                .OrderBy(c => c.transform.position.z - ray.origin.z)
                .Select(c => new RaycastHit2D(c, ray.origin)).ToArray();
        }

        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            return GetRayIntersectionAll(ray).FirstOrDefault();
        }
    }

    public enum ForceMode
    {
        Force
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public struct RaycastHit
    {
        public Rigidbody rigidbody;
        public Transform transform => rigidbody.transform;
    }

    public static class Physics
    {
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
        }

        /// <summary>The point of the segment from a to b nearest to p.</summary>
        internal static Vector3 Nearest(Vector3 a, Vector3 b, Vector3 p)
        {
            var ab = b - a;
            var ap = p - a;
            float lengthSquared = ab.x * ab.x + ab.y * ab.y + ab.z * ab.z;
            float t = lengthSquared == 0 ? 0 : (ap.x * ab.x + ap.y * ab.y + ap.z * ab.z) / lengthSquared;
            return a + ab * System.Math.Clamp(t, 0, 1);
        }

        /// <summary>Hits every body, taken as a point, within the radius of the sweep's segment.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            // As in Unity, a cast with a negative length finds nothing.
            if (maxDistance < 0)
            {
                return new RaycastHit[0];
            }
            var end = origin + direction.normalized * maxDistance;
            // Bodies are tested by their positions whether or not they have a collider, while
            // Unity's SphereCastAll tests colliders, with or without a body.
            return Object.FindObjectsOfType<Rigidbody>()
                .Where(b => Vector3.Distance(Nearest(origin, end, b.transform.position), b.transform.position) <= radius)
                .Select(b => new RaycastHit { rigidbody = b }).ToArray();
        }
    }
}
