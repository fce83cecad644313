// Stand-in for the Unity engine (UnityEngine.Application): level loading hands the scene to the start
// (Engine.SceneLoader) at the end of the frame; data folders are the ones the start sets; Quit and
// OpenURL are logged.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed partial class Application
    {
        static string s_PersistentDataPath, s_StreamingAssetsPath, s_DataPath, s_TemporaryCachePath;

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath ?? (s_PersistentDataPath = Folder("persistent")); }
            internal set { s_PersistentDataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? (s_StreamingAssetsPath = Folder("StreamingAssets")); }
            internal set { s_StreamingAssetsPath = value; }
        }

        public static string dataPath
        {
            get { return s_DataPath ?? (s_DataPath = Folder("data")); }
            internal set { s_DataPath = value; }
        }

        public static string temporaryCachePath
        {
            get { return s_TemporaryCachePath ?? (s_TemporaryCachePath = Folder("cache")); }
            internal set { s_TemporaryCachePath = value; }
        }

        /// <summary>
        /// Unlike Unity, whose data folders depend on the platform and the install, each path here
        /// defaults to a folder of this name under the system temp directory, created on first
        /// read, until Engine.SetDataFolders sets it.
        /// </summary>
        static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "midavik-data", name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// These answers are fixed here, unlike Unity, which reports the real player: never the
        /// editor, always playing and always a mobile platform. The version and language below are
        /// fixed as well.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string absoluteURL { get { return ""; } }
        public static string unityVersion { get { return "4.6.9f1"; } }
        public static string systemLanguageName { get { return "English"; } }

        public static int loadedLevel { get { return Engine.s_LoadedLevel; } }
        public static string loadedLevelName { get { return Engine.s_LoadedLevelName; } }
        public static int levelCount { get { return Engine.SceneNames.Count; } }
        public static bool isLoadingLevel { get { return Engine.s_PendingLevel != null; } }

        static string Level(int index)
        {
            if (index >= 0 && index < Engine.SceneNames.Count) return Engine.SceneNames[index];
            Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        static bool Known(string name)
        {
            if (name != null && Engine.SceneNames.Contains(name)) return true;
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        public static void LoadLevel(string name) { if (Known(name)) Engine.RequestLevel(name, false, null); }
        public static void LoadLevel(int index) { string n = Level(index); if (n != null) Engine.RequestLevel(n, false, null); }
        public static void LoadLevelAdditive(string name) { if (Known(name)) Engine.RequestLevel(name, true, null); }
        public static void LoadLevelAdditive(int index) { string n = Level(index); if (n != null) Engine.RequestLevel(n, true, null); }

        public static AsyncOperation LoadLevelAsync(string name) { return Async(Known(name) ? name : null, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Async(Level(index), false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Async(Known(name) ? name : null, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Async(Level(index), true); }

        static AsyncOperation Async(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            if (name == null) return null;
            Engine.RequestLevel(name, additive, op);
            return op;
        }

        public static void Quit()
        {
            // Unity ends the player; this stub only logs, sends OnApplicationQuit and sets
            // Engine.s_QuitRequested.
            Debug.Log("Application.Quit");
            Engine.SendToAll("OnApplicationQuit", null);
            Engine.s_QuitRequested = true;
        }

        public static void CancelQuit() { Engine.s_QuitRequested = false; }

        /// <summary>
        /// This stub only logs the URL, where Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static partial class Engine
    {
        /// <summary>Sets the data folders the game sees (each created if missing; null keeps the current one).</summary>
        public static void SetDataFolders(string persistentDataPath, string streamingAssetsPath, string dataPath, string temporaryCachePath)
        {
            if (persistentDataPath != null) { Directory.CreateDirectory(persistentDataPath); Application.persistentDataPath = Path.GetFullPath(persistentDataPath); }
            if (streamingAssetsPath != null) { Directory.CreateDirectory(streamingAssetsPath); Application.streamingAssetsPath = Path.GetFullPath(streamingAssetsPath); }
            if (dataPath != null) { Directory.CreateDirectory(dataPath); Application.dataPath = Path.GetFullPath(dataPath); }
            if (temporaryCachePath != null) { Directory.CreateDirectory(temporaryCachePath); Application.temporaryCachePath = Path.GetFullPath(temporaryCachePath); }
        }

        /// <summary>Puts the objects of a view file into the scene (names as in the file) and returns its top objects.</summary>
        public static List<GameObject> SpawnView(string file)
        {
            return BuildView(File.ReadAllText(file), Path.GetFileName(file), false);
        }
    }
}
