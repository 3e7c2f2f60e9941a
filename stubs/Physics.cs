// Stand-in for the Unity engine, not the engine: axis-aligned box colliders, velocity moves,
// trigger messages and the two queries that the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        private static List<Collider> Colliders() =>
            Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        /// <summary>Moves each Rigidbody one axis at a time, then sends the trigger messages.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            foreach (Rigidbody body in Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                Vector3 v = body.velocity * Time.deltaTime;
                Move(body, new Vector3(v.x, 0, 0), all);
                Move(body, new Vector3(0, v.y, 0), all);
                Move(body, new Vector3(0, 0, v.z), all);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && (all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
            foreach ((Collider, Collider) pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) pair in touching)
                if (!now.Contains(pair) && all.Contains(pair.Item1) && all.Contains(pair.Item2)) Send(pair, "OnTriggerExit");
            touching = now;
        }

        private static void Move(Rigidbody body, Vector3 step, List<Collider> all)
        {
            if (step == Vector3.zero) return;
            Vector3 start = body.transform.position;
            body.transform.position = start + step;
            foreach (Collider mine in body.gameObject.components.OfType<Collider>().Where(c => !c.isTrigger))
                if (all.Any(other => !other.isTrigger && other.gameObject != body.gameObject && Overlap(mine, other)))
                    body.transform.position = start;
        }

        private static void Send((Collider, Collider) pair, string message)
        {
            foreach (MonoBehaviour m in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Call(m, message, pair.Item2);
            foreach (MonoBehaviour m in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Call(m, message, pair.Item1);
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) / 2;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        /// <summary>The nearest collider along the ray, skipping those that contain the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 centre = c.transform.position, half = c.size / 2;
                if (Math.Abs(origin.x - centre.x) <= half.x && Math.Abs(origin.y - centre.y) <= half.y && Math.Abs(origin.z - centre.z) <= half.z)
                    continue;
                float near = 0, far = float.MaxValue;
                Slab(origin.x, d.x, centre.x, half.x, ref near, ref far);
                Slab(origin.y, d.y, centre.y, half.y, ref near, ref far);
                Slab(origin.z, d.z, centre.z, half.z, ref near, ref far);
                if (near <= far && near <= best)
                {
                    best = near;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        private static void Slab(float origin, float direction, float centre, float half, ref float near, ref float far)
        {
            if (direction == 0)
            {
                if (Math.Abs(origin - centre) > half) far = -1;
                return;
            }
            float a = (centre - half - origin) / direction, b = (centre + half - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
        }

        /// <summary>The colliders whose box reaches into the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c =>
            {
                Vector3 centre = c.transform.position, half = c.size / 2;
                var nearest = new Vector3(Math.Clamp(position.x, centre.x - half.x, centre.x + half.x),
                    Math.Clamp(position.y, centre.y - half.y, centre.y + half.y), Math.Clamp(position.z, centre.z - half.z, centre.z + half.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
    }
}
