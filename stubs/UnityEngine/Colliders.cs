// Stand-in for the Unity engine (4.x API): the collider shapes, the hit and collision records, and
// Physics.Raycast with its hit, RaycastAll and OverlapSphere. Shapes are tested by their world-space
// bounding boxes, as the rest of the stand-in's physics does.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return Colliders.WorldBox(transform, center, size); }
        }
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, 2f * r, 2f * r));
            }
        }
    }

    public partial class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>The axis of the capsule's height: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction = 1;

        public override Bounds bounds
        {
            get
            {
                float d = 2f * radius;
                float h = Mathf.Max(height, d);
                Vector3 size = direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
                return Colliders.WorldBox(transform, center, size);
            }
        }
    }

    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;

        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null) return Colliders.WorldBox(transform, Vector3.zero, Vector3.one);
                Bounds b = sharedMesh.bounds;
                return Colliders.WorldBox(transform, b.center, b.size);
            }
        }
    }

    public partial class Collider
    {
        public bool isTrigger;
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point;
        public Vector3 normal;
        public float distance;

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            // Always gives the collider's own transform here. Unity gives the transform of the
            // collider's attached Rigidbody when it has one, which may sit on a parent object.
            get { return m_Collider == null ? null : m_Collider.transform; }
        }

        public Rigidbody rigidbody
        {
            // Looks for a Rigidbody only on the collider's own object. Unity returns the
            // collider's attached Rigidbody, so a body on a parent gives null here but not in
            // Unity.
            get { return m_Collider == null ? null : m_Collider.GetComponent<Rigidbody>(); }
        }
    }

    public class ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];

        public Transform transform
        {
            // Always gives the other collider's own transform here. Unity gives the transform of
            // that collider's Rigidbody when it has one.
            get { return collider == null ? null : collider.transform; }
        }

        public GameObject gameObject
        {
            // Unity gives the game object of the other collider's Rigidbody when there is one.
            // This stub always gives the collider's own object.
            get { return collider == null ? null : collider.gameObject; }
        }

        public Rigidbody rigidbody
        {
            // Searches only the collider's own object. Unity reports the body attached to the
            // other collider, which may be on a parent object.
            get { return collider == null ? null : collider.GetComponent<Rigidbody>(); }
        }
    }

    public static partial class Physics
    {
        public const int kDefaultRaycastLayers = -5;
        public const int kAllLayers = -1;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, kDefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, kDefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, kDefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, kDefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }

        /// <summary>The nearest hit of the ray, with its point, distance and the normal of the face it enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            List<KeyValuePair<Collider, float>> hits = Hits(ray, distance, layerMask);
            hitInfo = hits.Count > 0 ? Colliders.Hit(ray, hits[0]) : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, kDefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, kDefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(new Ray(origin, direction), Mathf.Infinity, kDefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(new Ray(origin, direction), distance, kDefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }

        /// <summary>Every collider in the mask whose bounds the ray enters within the distance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> result = new List<RaycastHit>();
            foreach (KeyValuePair<Collider, float> h in Hits(ray, distance, layerMask)) result.Add(Colliders.Hit(ray, h));
            return result.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, kAllLayers);
        }

        /// <summary>Every enabled collider on an active object in the mask whose bounds the sphere touches.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> result = new List<Collider>();
            foreach (Object o in Engine.FindLiveObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if ((c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) result.Add(c);
            }
            return result.ToArray();
        }
    }

    internal static class Colliders
    {
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Vector3 first = t.TransformPoint(center + new Vector3(-h.x, -h.y, -h.z));
            Vector3 min = first, max = first;
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
                Vector3 p = t.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>The hit record of a ray entering a collider's bounds at the given distance.</summary>
        internal static RaycastHit Hit(Ray ray, KeyValuePair<Collider, float> h)
        {
            RaycastHit hit = new RaycastHit();
            hit.m_Collider = h.Key;
            hit.distance = h.Value;
            hit.point = ray.origin + ray.direction.normalized * h.Value;
            Bounds b = h.Key.bounds;
            Vector3 local = hit.point - b.center, ext = b.extents;
            int axis = 0;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float f = ext[i] > 0f ? Mathf.Abs(local[i]) / ext[i] : 1f;
                if (f > best) { best = f; axis = i; }
            }
            // The normal is always a single world axis: the one along which the point lies
            // furthest out, as a share of the box's half-size. Unity gives the shape's real
            // surface normal, such as a radial one for a sphere.
            Vector3 n = Vector3.zero;
            n[axis] = local[axis] >= 0f ? 1f : -1f;
            hit.normal = n;
            return hit;
        }
    }
}
