// Stand-in for Unity's physics: rigid bodies under gravity, forces and drag, box contacts and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves each rigid body every step by its force, gravity and drag, then sends enter messages
    /// for overlapping colliders. Every collider, spheres included, is treated as an axis-aligned
    /// box, and its rotation is ignored, unlike Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float drag, mass = 1;
        [NonSerialized] internal Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddTorque(Vector3 t) { torque += t; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Extents => Vector3.one * 0.5f;
        internal virtual Vector3 Center => Vector3.zero;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(Extents, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
            Vector3 center = transform.TransformPoint(Center);
            min = center - half;
            max = center + half;
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents => size * 0.5f;
        internal override Vector3 Center => center;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Extents => Vector3.one * radius;
        internal override Vector3 Center => center;
    }

    public class Collision
    {
        public Collider collider { get; }
        public Transform transform => collider.transform;
        internal Collision(Collider other) { collider = other; }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                // Starting near at 0 makes a ray whose origin is inside a box hit it at distance
                // 0, while Unity does not report colliders the ray starts inside.
                float near = 0, far = maxDistance;
                if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far)
                    && near < hit.distance)
                {
                    hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static List<Collider> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            touching.Clear();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.ActiveObjects().SelectMany(go => go.GetComponents<Rigidbody>()).ToList())
            {
                Vector3 v = rb.velocity + rb.force / rb.mass * dt;
                if (rb.useGravity) v += gravity * dt;
                rb.velocity = v * Mathf.Clamp01(1 - rb.drag * dt);
                rb.angularVelocity += rb.torque / rb.mass * dt;
                rb.force = rb.torque = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
                float turn = rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                if (turn > 0) rb.transform.rotation = Quaternion.AngleAxis(turn, rb.angularVelocity) * rb.transform.rotation;
            }
            Contacts();
        }

        static void Contacts()
        {
            List<Collider> colliders = Colliders();
            var bodies = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var bounds = colliders.ToDictionary(c => c, c => { c.Bounds(out Vector3 min, out Vector3 max); return (min, max); });
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders.Where(c => bodies[c] != null))
            {
                foreach (Collider b in colliders)
                {
                    if (a == b || bodies[b] == bodies[a] || (bodies[b] != null && now.Contains((b, a)))) continue;
                    var (amin, amax) = bounds[a];
                    var (bmin, bmax) = bounds[b];
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z)
                        now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.ToList())
            {
                // Only enter messages are sent; Unity also sends stay and exit messages, which
                // this stub never does.
                if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerEnter", b);
                    Tell(b, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a, "OnCollisionEnter", new Collision(b));
                    Tell(b, "OnCollisionEnter", new Collision(a));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider c, string message, object arg)
        {
            if (!c.destroyed) c.gameObject.SendMessage(message, arg);
        }
    }
}
