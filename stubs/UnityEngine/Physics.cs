// Stand-in for the Unity engine (UnityEngine.Collider, Physics): colliders are boxes (their bounds);
// rays test against them for real.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>A unit box at the object's position, scaled by its world scale (subclasses give their own shape).</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public static partial class Physics
    {
        /// <summary>Enabled colliders on active objects in the layer mask hit by the ray, nearest first; as in Unity,
        /// a collider that the ray starts inside (entered at distance 0) is not hit.</summary>
        internal static List<KeyValuePair<Collider, float>> Hits(Ray ray, float distance, int layerMask)
        {
            List<KeyValuePair<Collider, float>> hits = new List<KeyValuePair<Collider, float>>();
            foreach (Object o in Engine.FindLiveObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                if (c.bounds.IntersectRay(ray, out d) && d > 0f && d <= distance) hits.Add(new KeyValuePair<Collider, float>(c, d));
            }
            hits.Sort((a, b) => a.Value.CompareTo(b.Value));
            return hits;
        }

        public static bool Raycast(Ray ray) { return Raycast(ray, Mathf.Infinity, kDefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { return Raycast(ray, distance, kDefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return Hits(ray, distance, layerMask).Count > 0; }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
    }
}
