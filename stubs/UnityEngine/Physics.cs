// Stand-in for Unity's physics: world-aligned box colliders, raycasts, and OnCollisionEnter when a
// moving body's box starts to overlap another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The box takes no part of the transform's scale, unlike Unity, where a BoxCollider's size is
    /// multiplied by its object's lossy scale.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            // Every layer is tested here, while Unity's default mask leaves out the Ignore Raycast
            // layer.
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, -1);
        }

        // The nearest box hit; a box that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            bool found = false;
            foreach (var box in Boxes().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float entry = Entry(box, ray);
                if (entry >= 0 && entry <= nearest)
                {
                    nearest = entry;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * entry, transform = box.transform };
                    found = true;
                }
            }
            return found;
        }

        static float Entry(BoxCollider box, Ray ray)
        {
            Vector3 lo = box.min, hi = box.max;
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                inside &= o > lo[i] && o < hi[i];
                if (d == 0)
                {
                    if (o < lo[i] || o > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return inside || near > far ? -1 : near;
        }

        /// <summary>
        /// Overlaps only raise OnCollisionEnter; bodies get no gravity or push-back, unlike Unity,
        /// where a non-kinematic Rigidbody falls and is kept out of other colliders.
        /// </summary>
        internal static void Step()
        {
            var boxes = Boxes().ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var a in boxes)
            {
                var body = a.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic) continue;
                foreach (var b in boxes)
                {
                    if (b.gameObject == a.gameObject || !Overlap(a, b) || now.Contains((b, a)) || !now.Add((a, b))) continue;
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Vector3 lo = a.min, hi = a.max, lo2 = b.min, hi2 = b.max;
                    var point = new Vector3(Middle(lo.x, hi.x, lo2.x, hi2.x), Middle(lo.y, hi.y, lo2.y, hi2.y), Middle(lo.z, hi.z, lo2.z, hi2.z));
                    Enter(a.gameObject, b.gameObject, point);
                    Enter(b.gameObject, a.gameObject, point);
                }
            }
            touching = now;
        }

        static void Enter(GameObject to, GameObject other, Vector3 point)
        {
            to.Send("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point } } });
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 lo = a.min, hi = a.max, lo2 = b.min, hi2 = b.max;
            return Enumerable.Range(0, 3).All(i => lo[i] < hi2[i] && lo2[i] < hi[i]);
        }

        static float Middle(float lo, float hi, float lo2, float hi2) { return (Math.Max(lo, lo2) + Math.Min(hi, hi2)) / 2; }

        static IEnumerable<BoxCollider> Boxes()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>());
        }
    }
}
