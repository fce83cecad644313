// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset): loads from the folders in
// Engine.ResourceRoots. "<path>.view" is a view (a prefab, see Views.cs); "<path>.txt/.xml/.json/.csv/
// .bytes/.html/.htm/.yaml/.fnt" a TextAsset; "<path>.art" art that the code loads by path or folder (its kind
// and what the code reads from it, see Views.cs). Other art (Texture2D, AudioClip, Material, Font, …) with no
// file loads, when its type is asked, as a blank object of that type named after the path; a missing view or
// text asset, and art with no file asked with no type, are null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public sealed partial class Resources
    {
        internal const string ViewExtension = ".view";
        internal const string ArtExtension = ".art";
        internal static readonly string[] TextExtensions = { ".txt", ".xml", ".json", ".csv", ".bytes", ".html", ".htm", ".yaml", ".fnt" };

        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, List<string>> s_Frames = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        internal static void ClearCache() { s_Cache.Clear(); s_Frames.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            bool any = type == typeof(Object);
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject view = LoadView(path);
                if (view != null)
                {
                    if (any || type == typeof(GameObject)) return view;
                    return view.GetComponent(type);
                }
            }
            if (any || type == typeof(TextAsset))
            {
                TextAsset text = LoadText(path);
                if (text != null || !any) return text;
            }
            Object art = LoadArt(path);
            if (art != null && type.IsInstanceOfType(art)) return art;
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset)
                || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            return Placeholder(path, type);
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        /// <summary>The frames of the folder's own art file, then every view, text asset or art file in the
        /// folder and below it that fits the type.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string folder = (path ?? "").Replace('\\', '/').Trim('/');
            Object kind = LoadArt(folder);
            if (kind != null && systemTypeInstance.IsInstanceOfType(kind))
                foreach (string frame in s_Frames[folder]) found.Add(Placeholder(folder + "/" + frame, kind.GetType()));
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string root in Engine.ResourceRoots)
            {
                string dir = FindPath(root, folder, true);
                if (dir == null) continue;
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
                    string ext = Path.GetExtension(rel).ToLowerInvariant();
                    if (ext != ViewExtension && ext != ArtExtension && !TextExtensions.Contains(ext)) continue;
                    string asset = rel.Substring(0, rel.Length - ext.Length);
                    if (!seen.Add(asset)) continue;
                    Object o = Load(asset, systemTypeInstance);
                    if (o != null) found.Add(o);
                }
            }
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> p in s_Cache.ToArray())
                if (ReferenceEquals(p.Value, assetToUnload)) s_Cache.Remove(p.Key);
        }

        /// <summary>
        /// No assets are unloaded and nothing is removed from the cache. The operation it returns
        /// is already done. Unity's UnloadUnusedAssets frees the assets that nothing references any
        /// more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_IsDone = true }; }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfTypeAll(type); }

        /// <summary>The file (or folder) under the root whose path matches, letters' case aside; null if none.</summary>
        internal static string FindPath(string root, string relative, bool folder)
        {
            if (!Directory.Exists(root)) return null;
            string current = root;
            string[] parts = relative.Length == 0 ? new string[0] : relative.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                string exact = Path.Combine(current, parts[i]);
                if (last && !folder ? File.Exists(exact) : Directory.Exists(exact)) { current = exact; continue; }
                IEnumerable<string> entries = last && !folder ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                string match = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (match == null) return null;
                current = match;
            }
            return current;
        }

        static string FindFile(string path, string[] extensions)
        {
            foreach (string root in Engine.ResourceRoots)
                foreach (string ext in extensions)
                {
                    string f = FindPath(root, path + ext, false);
                    if (f != null) return f;
                }
            return null;
        }

        static GameObject LoadView(string path)
        {
            Object cached;
            string key = "view:" + path;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return (GameObject)cached;
            string file = FindFile(path, new[] { ViewExtension });
            if (file == null) return null;
            List<GameObject> roots = Engine.BuildView(File.ReadAllText(file), path + ViewExtension, true);
            if (roots.Count == 0) return null;
            s_Cache[key] = roots[0];
            return roots[0];
        }

        static TextAsset LoadText(string path)
        {
            Object cached;
            string key = "text:" + path;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return (TextAsset)cached;
            string file = FindFile(path, TextExtensions);
            if (file == null) return null;
            TextAsset t = new TextAsset(File.ReadAllBytes(file)) { m_Name = Path.GetFileName(path) };
            s_Cache[key] = t;
            return t;
        }

        /// <summary>The art that "<path>.art" declares: its first line names the kind (a type), then "member =
        /// value" lines as in views, "event = time, function[, argument]" for a clip, "frames = [a, b, …]" for a
        /// folder. Null if there is no such file.</summary>
        static Object LoadArt(string path)
        {
            Object cached;
            string key = "art:" + path;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return cached;
            string file = FindFile(path, new[] { ArtExtension });
            if (file == null) return null;
            Object o = null;
            List<string> frames = new List<string>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int eq = line.IndexOf('=');
                try
                {
                    if (o == null)
                    {
                        Type kind = Engine.FindType(line);
                        if (kind == null || kind.IsAbstract) throw new ArgumentException("no kind of art " + line);
                        o = Placeholder(path, kind);
                    }
                    else if (eq < 0) throw new ArgumentException("no \"member = value\" in " + line);
                    else if (line.Substring(0, eq).Trim() == "frames")
                        frames.AddRange((string[])Engine.ParseValue(line.Substring(eq + 1), typeof(string[]), null));
                    else if (line.Substring(0, eq).Trim() == "event")
                    {
                        string[] e = (string[])Engine.ParseValue(line.Substring(eq + 1), typeof(string[]), null);
                        AnimationEvent evt = new AnimationEvent { time = float.Parse(e[0], CultureInfo.InvariantCulture), functionName = e[1] };
                        if (e.Length > 2)
                        {
                            evt.stringParameter = e[2];
                            float.TryParse(e[2], NumberStyles.Float, CultureInfo.InvariantCulture, out evt.floatParameter);
                            evt.intParameter = (int)evt.floatParameter;
                        }
                        ((AnimationClip)o).AddEvent(evt);
                    }
                    else Engine.SetMember(o, line.Substring(0, eq).Trim(), line.Substring(eq + 1), null);
                }
                catch (Exception e)
                {
                    Debug.LogError(path + ArtExtension + ": " + e.Message);
                    if (o == null) return null;
                }
            }
            s_Cache[key] = o;
            s_Frames[path] = frames;
            return o;
        }

        static Object Placeholder(string path, Type type)
        {
            Object cached;
            string key = type.FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return cached;
            Object o;
            if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                o = (Object)Activator.CreateInstance(type, true);
            else
                o = (Object)RuntimeHelpers.GetUninitializedObject(type);
            o.m_Name = Path.GetFileName(path);
            s_Cache[key] = o;
            return o;
        }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public override string ToString() { return text; }
    }
}
