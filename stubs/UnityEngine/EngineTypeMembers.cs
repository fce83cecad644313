// Stand-in for the Unity engine (4.x API): the members of Transform, Camera, Application and
// ParticleEmitter that take or give a type of this part of the stand-in (Space, DepthTextureMode,
// TransparencySortMode, ThreadPriority, Particle).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform
    {
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(eulerAngles);
            else rotation = Quaternion.Euler(eulerAngles) * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(axis, angle);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.Self) Translate(translation);
            else position += translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }
    }

    public partial class Camera
    {
        public DepthTextureMode depthTextureMode;
        public TransparencySortMode transparencySortMode = TransparencySortMode.Default;
    }

    public sealed partial class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
    }

    public partial class ParticleEmitter
    {
        /// <summary>The live particles: each has the energy (seconds) it has left; setting them replaces them.</summary>
        public Particle[] particles
        {
            get
            {
                Expire();
                Particle[] result = new Particle[m_Deaths.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    // Every particle sits at the emitter's position with minSize and white color
                    // in this stub, whereas Unity's legacy emitter keeps each particle's own
                    // simulated position, size and color.
                    result[i].position = transform.position;
                    result[i].energy = (float)(m_Deaths[i] - Engine.s_Time);
                    result[i].startEnergy = maxEnergy;
                    result[i].size = minSize;
                    result[i].color = Color.white;
                }
                return result;
            }
            set
            {
                m_Deaths.Clear();
                if (value == null) return;
                foreach (Particle p in value)
                {
                    if (p.energy > 0f) m_Deaths.Add(Engine.s_Time + p.energy);
                }
            }
        }
    }
}
