// Stand-in for the Unity engine (UnityEngine.Debug): log lines go to standard output (see Engine.Out)
// and to Engine.LogLines.
using System;

namespace UnityEngine
{
    public sealed partial class Debug
    {
        /// <summary>
        /// Fixed at true here. Unity gives false in a player that is not built as a development
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) { Engine.WriteLog(LogType.Log, message); }
        /// <summary>
        /// The context object is ignored here. Unity uses it to select that object when the console
        /// line is clicked in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Engine.WriteLog(LogType.Log, message); }
        public static void LogWarning(object message) { Engine.WriteLog(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Engine.WriteLog(LogType.Warning, message); }
        public static void LogError(object message) { Engine.WriteLog(LogType.Error, message); }
        public static void LogError(object message, Object context) { Engine.WriteLog(LogType.Error, message); }
        public static void LogException(Exception exception) { Engine.WriteLog(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Engine.WriteLog(LogType.Exception, exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        // Lines and rays are drawn only in the editor's scene view: nothing to draw here.
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        /// <summary>
        /// Does nothing here, whereas Unity pauses the editor at this call.
        /// </summary>
        public static void Break() { }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
