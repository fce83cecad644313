// Stand-in for the Unity engine (UnityEngine.ParticleEmitter, the legacy particles): no pixels; keeps
// its settings and counts the particles it emits, each living minEnergy..maxEnergy seconds.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ParticleEmitter : Component
    {
        bool m_Enabled = true;
        readonly List<double> m_Deaths = new List<double>();
        double m_Carry;

        public override string DescribeForHost()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "emit {0}, emission {1:0.##}..{2:0.##}/s, {3} particles",
                emit ? "on" : "off", minEmission, maxEmission, particleCount);
        }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool emit { get; set; } = true;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public float emitterVelocityScale { get; set; } = 0.05f;
        public float angularVelocity { get; set; }
        public float rndAngularVelocity { get; set; }
        public bool rndRotation { get; set; }
        public bool useWorldSpace { get; set; } = true;

        public int particleCount { get { Expire(); return m_Deaths.Count; } }

        public void Emit() { Emit((int)Mathf.Round(Random.Range(minEmission, maxEmission))); }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) m_Deaths.Add(Engine.s_Time + Random.Range(minEnergy, maxEnergy));
        }

        public void ClearParticles() { m_Deaths.Clear(); }

        void Expire() { m_Deaths.RemoveAll(d => d <= Engine.s_Time); }

        // While emitting, particles come at a rate between minEmission and maxEmission a second.
        internal override void EngineUpdate()
        {
            Expire();
            if (!m_Enabled || !emit) return;
            m_Carry += Random.Range(minEmission, maxEmission) * Time.deltaTime;
            int n = (int)m_Carry;
            m_Carry -= n;
            if (n > 0) Emit(n);
        }
    }
}
