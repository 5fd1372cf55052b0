// Stand-in for Unity's physics: Rigidbody (moved by its velocity each fixed step; no gravity, no
// drag), box Colliders and the one check per fixed step that sends OnTriggerEnter and
// OnCollisionEnter when two world boxes begin to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            var dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1;
            velocity += force * (dt / (mode == ForceMode.Force || mode == ForceMode.Impulse ? mass : 1));
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>
        /// The overlap test uses the axis-aligned bound of the eight transformed corners, so a
        /// rotated box can overlap where Unity would not, since a Unity BoxCollider tests the
        /// rotated box itself.
        /// </summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (var i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1));
                var p = transform.TransformPoint(corner);
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    internal static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { _touching.Clear(); }

        internal static void Step(float dt)
        {
            var all = Host.Roots.ToList().SelectMany(r => r.GetComponentsInChildren<Component>()).ToList();
            foreach (var body in all.OfType<Rigidbody>())
                body.transform.position += body.velocity * dt;

            var colliders = all.OfType<Collider>().ToArray();
            var boxes = colliders.Select(c => { Vector3 min, max; c.WorldBox(out min, out max); return (min, max); }).ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA == bodyB || !Overlap(boxes[i], boxes[j]))
                        continue;
                    touching.Add((a, b));
                    if (_touching.Contains((a, b)))
                        continue;
                    // Only enter messages are ever sent, none for stay or exit, and overlapping
                    // solid boxes are never pushed apart or slowed, unlike Unity, which sends
                    // those messages too and resolves the contact.
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                        continue;
                    }
                    var relative = (bodyA == null ? Vector3.zero : bodyA.velocity) - (bodyB == null ? Vector3.zero : bodyB.velocity);
                    var toA = new Collision { collider = b, rigidbody = bodyB, relativeVelocity = relative };
                    var toB = new Collision { collider = a, rigidbody = bodyA, relativeVelocity = -relative };
                    if (bodyA != null)
                        bodyA.gameObject.SendMessage("OnCollisionEnter", toA);
                    if (bodyB != null)
                        bodyB.gameObject.SendMessage("OnCollisionEnter", toB);
                }
            }
            _touching = touching;
        }

        private static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }
    }
}
