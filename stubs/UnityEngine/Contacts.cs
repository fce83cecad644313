// Stand-in for the Unity engine: trigger and collision messages. Once a frame, before the bodies move,
// each collider that belongs to a Rigidbody is tested against every other live collider by their world
// bounds; a pair that starts touching gets OnTriggerEnter(Collider) (one of them a trigger; any body) or
// OnCollisionEnter(Collision) (no trigger; a body that is not kinematic), and OnTriggerExit/OnCollisionExit
// when it parts, on both objects, as PhysX reports them to Unity. Without a Rigidbody nothing is reported.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Contacts
    {
        private static int s_Frame = -1;
        private static Dictionary<long, KeyValuePair<Collider, Collider>> s_Touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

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
