// Plain stand-in for the Unity engine, written for this project's callers:
// colliders, rays and Physics.Raycast against the oriented boxes of the BoxColliders in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Half-line from an origin along a normalized direction.</summary>
    public struct Ray
    {
        private Vector3 _origin;
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            _origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get { return _origin; } set { _origin = value; } }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }

        public Vector3 GetPoint(float distance) { return _origin + _direction * distance; }
    }

    /// <summary>What a ray hit.</summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public abstract class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        /// <summary>Distance along the ray to where it enters the collider, if it does in front of the origin.</summary>
        internal abstract bool Intersect(Ray ray, out float distance);
    }

    /// <summary>Box of the given size around center, in the transform's local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Ray ray, out float distance)
        {
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center;
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float half = Math.Abs(size[i]) / 2;
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < -half || o[i] > half)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            // a ray that starts inside the box does not hit it
            if (enter > exit || enter < 0)
            {
                return false;
            }
            distance = enter;
            return true;
        }
    }

    /// <summary>Ray casts against enabled colliders of active scene objects.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        /// <summary>Nearest hit in front of the ray origin within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        /// <summary>Every hit, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (c.enabled && c.Intersect(ray, out distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
