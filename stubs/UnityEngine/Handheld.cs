// Stand-in for the Unity engine (4.x API): the handheld device. A full-screen movie shows nothing;
// as on a phone, it pauses the application (OnApplicationPause(true) to the live scripts) and resumes
// it on the next frame (OnApplicationPause(false)).
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3
    }

    public sealed partial class Handheld
    {
        private static bool s_Indicator;

        /// <summary>Whether the activity indicator is showing.</summary>
        internal static bool activityIndicatorShown
        {
            get { return s_Indicator; }
        }

        public static bool PlayFullScreenMovie(string path)
        {
            return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor)
        {
            return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            Engine.SendToAll("OnApplicationPause", true);
            GameObject player = new GameObject("FullScreenMovie");
            Object.DontDestroyOnLoad(player);
            player.AddComponent<MoviePlayer>().m_StartFrame = Time.frameCount;
            return true;
        }

        public static void StartActivityIndicator()
        {
            s_Indicator = true;
        }

        public static void StopActivityIndicator()
        {
            s_Indicator = false;
        }
    }

    /// <summary>The movie on screen: the frame after it started, the application resumes and it ends.</summary>
    internal sealed class MoviePlayer : Component
    {
        internal int m_StartFrame;

        internal override void EngineUpdate()
        {
            if (Time.frameCount <= m_StartFrame) return;
            Object.Destroy(gameObject);
            Engine.SendToAll("OnApplicationPause", false);
        }
    }
}
