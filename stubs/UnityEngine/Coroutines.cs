// Stand-in for the Unity engine: the yield instructions understood by the simulated frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine once this many simulated seconds (scaled time) have passed.</summary>
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the frame, after OnGUI.</summary>
    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine after the next FixedUpdate.</summary>
    public sealed partial class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Engine.Wait wait;
        internal object waitObject;
        internal double waitUntil;
        internal int waitFrame;

        internal Coroutine() { }
    }

    /// <summary>A background operation (a level load); yielding it waits until isDone.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone { get { return m_IsDone; } }

        public float progress { get { return m_IsDone ? 1f : 0f; } }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }
    }
}
