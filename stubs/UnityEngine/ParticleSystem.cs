// Stand-in for the Unity engine (4.x API): the Shuriken ParticleSystem and the legacy particle
// renderer/animator and Particle struct. Nothing is drawn; a system keeps its play state, its time
// and its live particles (each with its lifetime) on the simulated clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public float lifetime;
            public float startLifetime;
            public float size;
            public float rotation;
            public float angularVelocity;
            public Color32 color;
            public float randomValue;
        }

        private readonly List<Particle> m_Particles = new List<Particle>();
        private bool m_Playing;
        private bool m_Paused;
        private bool m_Started;
        private float m_Time;
        private float m_EmitDebt;
        private float m_LastSync = float.NaN;

        public float duration = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        public float playbackSpeed = 1f;
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        public float startLifetime = 5f;
        public float startRotation;
        public Color startColor = Color.white;
        public int maxParticles = 1000;
        public bool isPlaying
        {
            get { Sync(); return m_Playing && !m_Paused; }
        }

        public int particleCount
        {
            get { Sync(); return m_Particles.Count; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Sync();
                if (!ps.m_Playing) ps.m_Time = 0f;
                ps.m_Playing = true;
                ps.m_Paused = false;
                ps.m_Started = true;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Sync();
                ps.m_Playing = false;
                ps.m_Paused = false;
                ps.m_Started = true;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Sync();
                ps.m_Paused = true;
                ps.m_Started = true;
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Sync();
                ps.m_Particles.Clear();
            }
        }

        public void Emit(int count)
        {
            Sync();
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
            {
                // Each particle takes its size, lifetime and color from the start settings, but
                // its rotation stays zero whatever startRotation holds, and it always moves along
                // the transform's forward axis; Unity applies the start rotation and takes
                // directions from the system's emission shape.
                Particle p = new Particle();
                p.position = transform.position;
                p.velocity = transform.forward * startSpeed;
                p.size = startSize;
                p.lifetime = startLifetime;
                p.startLifetime = startLifetime;
                p.color = startColor;
                p.randomValue = Random.value;
                m_Particles.Add(p);
            }
        }

        public void SetParticles(Particle[] particles, int size)
        {
            Sync();
            m_Particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) m_Particles.Add(particles[i]);
        }

        public int GetParticles(Particle[] particles)
        {
            Sync();
            int n = System.Math.Min(particles.Length, m_Particles.Count);
            for (int i = 0; i < n; i++) particles[i] = m_Particles[i];
            return n;
        }

        private List<ParticleSystem> Systems(bool withChildren)
        {
            List<ParticleSystem> list = new List<ParticleSystem>();
            if (withChildren) list.AddRange(GetComponentsInChildren<ParticleSystem>());
            if (!list.Contains(this)) list.Insert(0, this);
            return list;
        }

        /// <summary>A copy has no particles and has not yet come alive.</summary>
        internal override void EngineCloned(Component source, IDictionary<object, object> map)
        {
            m_Playing = false;
            m_Paused = false;
            m_Started = false;
            m_Time = 0f;
            m_EmitDebt = 0f;
            m_LastSync = float.NaN;
        }

        /// <summary>For the start's printed trees: whether it plays and how many particles live.</summary>
        public override string DescribeForHost()
        {
            return (isPlaying ? "playing, " : m_Paused ? "paused, " : "stopped, ") + particleCount + " particles";
        }

        internal override void EngineUpdate()
        {
            Sync();
        }

        /// <summary>Play On Awake: a system starts playing when it first comes alive.</summary>
        internal override void EngineLive(bool live)
        {
            if (!live)
            {
                Sync();
                return;
            }
            m_LastSync = Time.time;
            if (!m_Started)
            {
                m_Started = true;
                m_Playing = playOnAwake;
            }
        }

        private void Sync()
        {
            float now = Time.time;
            if (float.IsNaN(m_LastSync))
            {
                m_LastSync = now;
                return;
            }
            float dt = now - m_LastSync;
            if (dt <= 0f) return;
            m_LastSync = now;
            if (m_Paused || !m_EngineLive) return;
            Advance(dt * playbackSpeed);
        }

        private void Advance(float dt)
        {
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_Particles[i];
                p.lifetime -= dt;
                if (p.lifetime <= 0f)
                {
                    m_Particles.RemoveAt(i);
                    continue;
                }
                p.position += p.velocity * dt;
                m_Particles[i] = p;
            }
            if (!m_Playing) return;
            m_Time += dt;
            if (m_Time >= duration)
            {
                if (loop)
                {
                    m_Time = duration > 0f ? m_Time % duration : 0f;
                }
                else
                {
                    m_Time = duration;
                    m_Playing = false;
                }
            }
            if (enableEmission && emissionRate > 0f)
            {
                m_EmitDebt += emissionRate * dt;
                int n = (int)m_EmitDebt;
                m_EmitDebt -= n;
                Emit(n);
            }
        }
    }

    /// <summary>A particle of the legacy ParticleEmitter.</summary>
    public struct Particle
    {
        public Vector3 position;
        public Vector3 velocity;
        public float energy;
        public float startEnergy;
        public float size;
        public float rotation;
        public float angularVelocity;
        public Color color;
    }

    public sealed partial class ParticleRenderer : Renderer
    {
        public float lengthScale = 2f;
        public float velocityScale;
        public float maxParticleSize = 0.25f;
    }

    public sealed partial class ParticleAnimator : Component
    {
        public bool doesAnimateColor = true;
        public Vector3 worldRotationAxis;
        public Vector3 localRotationAxis;
        public float sizeGrow;
        public Vector3 rndForce;
        public Vector3 force;
        public float damping = 1f;
        public bool autodestruct;
        public Color[] colorAnimation = new Color[5];
    }
}
