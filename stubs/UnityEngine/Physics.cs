// Engine stand-in: ray tests against the scene's active box colliders (axis-aligned boxes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            RaycastHit[] hits = RaycastAll(ray, distance);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        // All hits, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = ray.direction.normalized;
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null)
                    {
                        continue;
                    }
                    Vector3 s = go.transform.lossyScale;
                    Vector3 half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2f;
                    // Unity turns the box with its transform and scales and rotates the centre;
                    // here the box stays axis-aligned and the centre is added as is.
                    Vector3 mid = go.transform.position + box.center;
                    // A ray starting inside a box hits it at 0, though Unity skips such colliders.
                    float near = 0f;
                    float far = distance;
                    if (Slab(ray.origin.x, d.x, mid.x - half.x, mid.x + half.x, ref near, ref far)
                        && Slab(ray.origin.y, d.y, mid.y - half.y, mid.y + half.y, ref near, ref far)
                        && Slab(ray.origin.z, d.z, mid.z - half.z, mid.z + half.z, ref near, ref far))
                    {
                        RaycastHit hit = new RaycastHit();
                        hit.collider = box;
                        hit.transform = go.transform;
                        hit.distance = near;
                        hit.point = ray.origin + d * near;
                        hits.Add(hit);
                    }
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Narrows [near, far] to where the ray is between lo and hi on one axis.
        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d;
            float t2 = (hi - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
