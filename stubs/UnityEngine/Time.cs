// Stand-in for the Unity engine (UnityEngine.Time): the simulated clock of the frame loop. Each frame
// advances time by Engine.FrameSeconds times timeScale.
namespace UnityEngine
{
    public sealed partial class Time
    {
        public static float time { get { return (float)Engine.s_Time; } }
        public static float deltaTime { get { return Engine.s_InFixedUpdate ? fixedDeltaTime : Engine.s_DeltaTime; } }
        public static float unscaledTime { get { return (float)Engine.s_RealTime; } }
        public static float unscaledDeltaTime { get { return Engine.s_UnscaledDeltaTime; } }
        /// <summary>
        /// This is the raw frame delta here, while Unity's smoothDeltaTime is smoothed over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return Engine.s_DeltaTime; } }
        public static float fixedTime { get { return (float)Engine.s_FixedTime; } }
        public static float fixedDeltaTime { get { return Engine.s_FixedDeltaTime; } set { Engine.s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float realtimeSinceStartup { get { return (float)Engine.s_RealTime; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.s_Time - Engine.s_LevelLoadTime); } }
        public static int frameCount { get { return Engine.s_FrameCount; } }
        public static int renderedFrameCount { get { return Engine.s_FrameCount; } }
        public static int captureFramerate { get; set; }

        public static float timeScale
        {
            get { return Engine.s_TimeScale; }
            set { Engine.s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
