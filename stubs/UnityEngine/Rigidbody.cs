// Stand-in for the Unity engine (4.x API): the Rigidbody. Forces change the velocity as PhysX would
// (Force/Acceleration over one physics step, Impulse/VelocityChange at once); each frame a body that
// is not kinematic moves by its velocity (gravity, drag) and stops at the solid colliders in its way;
// contacts are reported (Contacts.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public sealed partial class Rigidbody : Component
    {
        private float m_LastSync = float.NaN;

        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public bool detectCollisions = true;

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z), ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // The velocity changes at once, so it can be read back right after the call. Unity
            // applies added forces only at the next physics step.
            velocity += VelocityChange(force, mode);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        }

        /// <summary>A force away from the point, falling off linearly to nothing at the radius (0: no fall-off).</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 dir = transform.position - from;
            float dist = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 n = dir.magnitude > 0f ? dir.normalized : Vector3.up;
            AddForce(n * (explosionForce * scale), mode);
        }

        private Vector3 VelocityChange(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return v / mass;
                case ForceMode.VelocityChange: return v;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                default: return v * (Time.fixedDeltaTime / mass);
            }
        }

        /// <summary>A copy starts at rest (velocities are not serialized).</summary>
        internal override void EngineCloned(Component source, IDictionary<object, object> map)
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        internal override void EngineLive(bool live)
        {
            m_LastSync = Time.time;
        }

        internal override void EngineUpdate()
        {
            Contacts.Step();
            float now = Time.time;
            if (float.IsNaN(m_LastSync))
            {
                m_LastSync = now;
                return;
            }
            float dt = now - m_LastSync;
            m_LastSync = now;
            if (dt <= 0f || isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * dt);
            if (angularDrag > 0f) angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            transform.position += detectCollisions ? Contacts.Move(this, velocity * dt, ref velocity) : velocity * dt;
            if (!freezeRotation && angularVelocity != Vector3.zero)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
            }
        }
    }
}
