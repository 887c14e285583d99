// Stand-in for the Unity engine's physics, not Unity's code: boxes only, bodies moved by their velocity,
// collision and trigger messages when two boxes start or stop overlapping, and ray and sphere casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual (Vector3 min, Vector3 max) Bounds() { return (transform.position, transform.position); }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // The world box that holds the turned box.
        internal override (Vector3 min, Vector3 max) Bounds()
        {
            var turn = transform.rotation;
            var ex = turn * Vector3.right * (size.x / 2f);
            var ey = turn * Vector3.up * (size.y / 2f);
            var ez = turn * Vector3.forward * (size.z / 2f);
            var half = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
            var middle = transform.position;
            return (middle - half, middle + half);
        }
    }

    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        const float Step = 0.02f;
        public Vector3 velocity;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        // Over one physics step; with a mass of 1 a force and an acceleration change the velocity alike.
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force * Step; }

        /// <summary>
        /// Only velocity moves the body here: no gravity, drag or spin, and boxes pass through each
        /// other, unlike Unity, whose bodies fall under gravity by default and are pushed apart on
        /// contact.
        /// </summary>
        internal override void Tick(float deltaTime) { transform.position += velocity * deltaTime; }
    }

    public class ConstantForce : Behaviour
    {
        /// <summary>
        /// relativeTorque is only stored and nothing turns the object, unlike Unity, which applies
        /// it at every physics step.
        /// </summary>
        public Vector3 relativeTorque;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() { return World.Components().OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // With no layer mask every layer is tested here (-1), unlike Unity, whose default mask
            // leaves out the Ignore Raycast layer; SphereCast below does the same.
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, -1);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, -1);
        }

        // The nearest box (grown by the radius) along the ray, leaving out boxes that hold the origin.
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var collider in Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // A turned box is tested as the world-aligned box around it, and a sphere cast as
                // that box grown by the radius with square corners, unlike Unity, which tests the
                // turned box and a rounded sweep, so hits can come where Unity reports none.
                var (min, max) = collider.Bounds();
                var grow = new Vector3(radius, radius, radius);
                min -= grow;
                max += grow;
                if (Inside(origin, min, max)) continue;
                float enter = 0f, exit = maxDistance;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, dir.y, min.y, max.y, ref enter, ref exit) || !Slab(origin.z, dir.z, min.z, max.z, ref enter, ref exit)) continue;
                if (enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { transform = collider.transform };
            }
            return best < float.MaxValue;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        internal static void Contacts()
        {
            var colliders = Active();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || bodies[i] != null && bodies[i] == bodies[j]) continue;
                    Collider a = colliders[i], b = colliders[j];
                    if (a.destroyed || b.destroyed) continue;
                    var (amin, amax) = a.Bounds();
                    var (bmin, bmax) = b.Bounds();
                    bool overlap = amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Only enter messages and trigger exits are sent here; Unity also sends
                    // OnCollisionExit when solid colliders part, and Stay messages while colliders
                    // touch.
                    if (overlap && touching.Add((a, b)))
                    {
                        if (trigger)
                        {
                            Tell(a, "OnTriggerEnter", b);
                            Tell(b, "OnTriggerEnter", a);
                            continue;
                        }
                        var point = (Max(amin, bmin) + Min(amax, bmax)) / 2f;
                        Tell(a, "OnCollisionEnter", Hit(b, point, (amin + amax) / 2f - (bmin + bmax) / 2f));
                        Tell(b, "OnCollisionEnter", Hit(a, point, (bmin + bmax) / 2f - (amin + amax) / 2f));
                    }
                    else if (!overlap && touching.Remove((a, b)) && trigger)
                    {
                        Tell(a, "OnTriggerExit", b);
                        Tell(b, "OnTriggerExit", a);
                    }
                }
        }

        static Collision Hit(Collider other, Vector3 point, Vector3 normal)
        {
            return new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point, normal = normal.normalized } } };
        }

        static void Tell(Collider collider, string message, object argument)
        {
            if (collider.destroyed) return;
            foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) World.Send(behaviour, message, argument);
        }

        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
    }
}
