// Stand-in for the Unity engine: trigger and collision messages. Once a frame, before the bodies move,
// each collider that belongs to a Rigidbody is tested against every other live collider by their world
// bounds; a pair that starts touching gets OnTriggerEnter(Collider) (one of them a trigger; any body) or
// OnCollisionEnter(Collision) (no trigger; a body that is not kinematic), and OnTriggerExit/OnCollisionExit
// when it parts, on both objects, as PhysX reports them to Unity. Without a Rigidbody nothing is reported.
// A moving body that is not kinematic stops at the solid (non-trigger) colliders it meets, axis by axis,
// touching them (no bounce, no friction): it comes to rest on a floor instead of falling through it.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Contacts
    {
        private static int s_Frame = -1;
        private static Dictionary<long, KeyValuePair<Collider, Collider>> s_Touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        private static List<Collider> s_All = new List<Collider>();
        private static List<Bounds> s_Bounds = new List<Bounds>();
        private static List<Rigidbody> s_Bodies = new List<Rigidbody>();

        internal static void Step()
        {
            if (Time.frameCount == s_Frame) return;
            s_Frame = Time.frameCount;

            List<Collider> all = new List<Collider>();
            List<Bounds> bounds = new List<Bounds>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Object o in Engine.FindLiveObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (!c.enabled) continue;
                all.Add(c);
                bounds.Add(c.bounds);
                bodies.Add(c.GetComponentInParent<Rigidbody>());
            }
            s_All = all;
            s_Bounds = bounds;
            s_Bodies = bodies;

            Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (bodies[j] != null && (j < i || bodies[j] == bodies[i]))) continue;
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    bool trigger = all[i].isTrigger || all[j].isTrigger;
                    if (!trigger && bodies[i].isKinematic && (bodies[j] == null || bodies[j].isKinematic)) continue;
                    Collider a = all[i], b = all[j];
                    if (a.GetInstanceID() > b.GetInstanceID()) { Collider t = a; a = b; b = t; }
                    now[Key(a, b)] = new KeyValuePair<Collider, Collider>(a, b);
                }
            }

            Dictionary<long, KeyValuePair<Collider, Collider>> before = s_Touching;
            s_Touching = now;
            foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in now)
            {
                if (!before.ContainsKey(p.Key)) Report(p.Value.Key, p.Value.Value, true);
            }
            foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in before)
            {
                if (!now.ContainsKey(p.Key)) Report(p.Value.Key, p.Value.Value, false);
            }
        }

        /// <summary>The part of the move the body can make before its solid colliders meet another solid
        /// collider (of the frame's start); the velocity along a blocked axis becomes 0.</summary>
        internal static Vector3 Move(Rigidbody body, Vector3 move, ref Vector3 velocity)
        {
            List<Bounds> mine = new List<Bounds>();
            for (int i = 0; i < s_All.Count; i++)
            {
                if (s_Bodies[i] == body && s_All[i] != null && !s_All[i].isTrigger) mine.Add(s_All[i].bounds);
            }
            if (mine.Count == 0) return move;
            Vector3 done = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float m = move[axis];
                if (m == 0f) continue;
                foreach (Bounds own in mine)
                {
                    Bounds at = new Bounds(own.center + done, own.size);
                    for (int j = 0; j < s_All.Count; j++)
                    {
                        if (s_Bodies[j] == body || s_All[j] == null || s_All[j].isTrigger) continue;
                        Bounds other = s_Bounds[j];
                        if (!Overlap(at, other, axis)) continue;
                        float gap = m > 0f ? other.min[axis] - at.max[axis] : other.max[axis] - at.min[axis];
                        if (m > 0f ? gap < -1e-4f || gap >= m : gap > 1e-4f || gap <= m) continue;
                        m = m > 0f ? Mathf.Max(gap, 0f) : Mathf.Min(gap, 0f);
                        velocity[axis] = 0f;
                    }
                }
                done[axis] = m;
            }
            return done;
        }

        /// <summary>Whether the boxes overlap on the two axes other than this one (touching is not overlap).</summary>
        private static bool Overlap(Bounds a, Bounds b, int axis)
        {
            for (int k = 0; k < 3; k++)
            {
                if (k == axis) continue;
                if (a.min[k] >= b.max[k] - 1e-4f || a.max[k] <= b.min[k] + 1e-4f) return false;
            }
            return true;
        }

        private static long Key(Collider a, Collider b)
        {
            return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
        }

        private static void Report(Collider a, Collider b, bool enter)
        {
            if (a == null || b == null) return;
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Send(a, message, b);
                if (a != null && b != null) Send(b, message, a);
                return;
            }
            string what = enter ? "OnCollisionEnter" : "OnCollisionExit";
            Send(a, what, Hit(a, b));
            if (a != null && b != null) Send(b, what, Hit(b, a));
        }

        private static Collision Hit(Collider self, Collider other)
        {
            Collision c = new Collision();
            c.collider = other;
            Rigidbody mine = self.GetComponentInParent<Rigidbody>(), theirs = other.GetComponentInParent<Rigidbody>();
            c.relativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
            ContactPoint p = new ContactPoint();
            p.point = other.bounds.ClosestPoint(self.bounds.center);
            p.normal = (self.bounds.center - p.point).normalized;
            p.thisCollider = self;
            p.otherCollider = other;
            c.contacts = new[] { p };
            return c;
        }

        /// <summary>To the collider's object, and to its body's object when that is another one.</summary>
        private static void Send(Collider to, string message, object value)
        {
            to.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = to == null ? null : to.GetComponentInParent<Rigidbody>();
            if (body != null && to != null && body.gameObject != to.gameObject)
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
