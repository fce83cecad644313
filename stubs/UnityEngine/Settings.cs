// Stand-in for the Unity engine (4.x API): quality and render settings, device information,
// the profiler's memory figure and the engine's small enums (space, sort and depth modes, priorities).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
    }

    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    /// <summary>Unity's six default quality levels; switching level applies that level's vSync.</summary>
    public sealed partial class QualitySettings : Object
    {
        private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static readonly int[] s_VSync = { 0, 0, 0, 1, 1, 1 };
        private static int s_Level = 3;

        public static int vSyncCount = s_VSync[3];
        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        /// <summary>
        /// The flag is ignored here, and the level and its vSync are applied either way. In Unity
        /// it decides whether changes that are costly to apply, such as anti-aliasing, are made.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index < 0 || index >= s_Names.Length) return;
            s_Level = index;
            vSyncCount = s_VSync[index];
        }
    }

    public sealed partial class RenderSettings : Object
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity = 0.01f;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public sealed partial class SystemInfo
    {
        private static string s_Id;

        /// <summary>A stable identifier of this machine (a hash of its name), as a device id is.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    using (SHA1 sha = SHA1.Create())
                    {
                        // The user name is hashed in with the machine name, so two accounts on one
                        // machine get different identifiers. Unity's identifier is one per device.
                        byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        StringBuilder sb = new StringBuilder();
                        foreach (byte b in h) sb.Append(b.ToString("x2"));
                        s_Id = sb.ToString();
                    }
                }
                return s_Id;
            }
        }
    }

    public sealed partial class Profiler
    {
        /// <summary>The memory the process holds (its working set), in bytes.</summary>
        public static uint GetTotalReservedMemory()
        {
            return (uint)Math.Min(Environment.WorkingSet, uint.MaxValue);
        }
    }

    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }
    }

    public class UnityException : Exception
    {
        public UnityException() : base("A Unity Runtime error occurred!")
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            return o;
        }
    }
}
