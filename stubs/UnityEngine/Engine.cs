// Stand-in for the Unity engine: the world and the frame loop that Unity runs for the game. The start
// (Host/) and the tests drive it through this class: reset, run frames or seconds on a simulated clock,
// feed taps, keys and clicks, find and print objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static partial class Engine
    {
        // ---- clock ----
        internal static double s_Time, s_RealTime, s_FixedTime, s_LevelLoadTime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static float s_FixedDeltaTime = 0.02f;
        internal static float s_TimeScale = 1f;
        internal static int s_FrameCount;
        internal static bool s_InFrame, s_InFixedUpdate;
        const double Eps = 1e-6;

        /// <summary>Simulated seconds each frame lasts (before timeScale). Default 1/30 s.</summary>
        public static float FrameSeconds = 1f / 30f;

        internal static double Now { get { return s_Time; } }

        // ---- world ----
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();

        /// <summary>Where the log goes (standard output unless a caller sets another writer; null for nowhere).</summary>
        public static TextWriter Out = Console.Out;

        /// <summary>Every log line since the last Reset, as written ("Error: …" for errors).</summary>
        public static readonly List<string> LogLines = new List<string>();

        /// <summary>Folders holding the game's Resources (views, text assets), searched in order.</summary>
        public static readonly List<string> ResourceRoots = new List<string>();

        /// <summary>The scenes in build order (Application.LoadLevel by index uses it).</summary>
        public static readonly List<string> SceneNames = new List<string>();

        /// <summary>Creates the named scene's objects (set by the start).</summary>
        public static Action<string> SceneLoader;

        /// <summary>
        /// Asked in order when the start clicks an object, until one takes the click. The last one is Unity's
        /// own: OnMouseDown/OnMouseUp/OnMouseUpAsButton to an object with a collider or GUI element.
        /// </summary>
        public static readonly List<Func<GameObject, bool>> ClickHandlers = new List<Func<GameObject, bool>> { MouseClick };

        /// <summary>Called by Reset, so that other parts of the stand-in can clear their own state.</summary>
        public static event Action Resetting;

        internal static string s_PendingLevel;
        internal static bool s_PendingAdditive;
        internal static AsyncOperation s_PendingOperation;
        internal static int s_LoadedLevel = -1;
        internal static string s_LoadedLevelName = "";
        internal static bool s_QuitRequested;

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool QuitRequested { get { return s_QuitRequested; } }

        /// <summary>Drops every object and coroutine and sets the clock, input and log back to the start.</summary>
        public static void Reset()
        {
            s_Objects.Clear();
            s_Components.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Time = s_RealTime = s_FixedTime = s_LevelLoadTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_InFrame = s_InFixedUpdate = false;
            s_PendingLevel = null;
            s_PendingOperation = null;
            s_LoadedLevel = -1;
            s_LoadedLevelName = "";
            s_QuitRequested = false;
            s_InputQueue.Clear();
            s_Input = new InputFrame();
            s_MouseTarget = null;
            // The random generator gets the same seed on every Reset, so a run repeats exactly;
            // Unity seeds it differently on each start.
            Random.seed = 12345;
            s_GuiItems.Clear();
            LogLines.Clear();
            Resources.ClearCache();
            Action handlers = Resetting;
            if (handlers != null) handlers();
        }

        // ---- log ----

        internal static void WriteLog(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            switch (type)
            {
                case LogType.Warning: text = "Warning: " + text; break;
                case LogType.Error: case LogType.Assert: text = "Error: " + text; break;
                case LogType.Exception: text = "Exception: " + text; break;
            }
            LogLines.Add(text);
            if (Out != null) Out.WriteLine(text);
        }

        // ---- running ----

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !s_QuitRequested; i++) Frame();
        }

        /// <summary>Runs as many frames as fill this many simulated seconds (at least one).</summary>
        public static void RunSeconds(float seconds)
        {
            RunFrames(Math.Max(1, (int)Math.Round(seconds / FrameSeconds)));
        }

        /// <summary>One frame: Start, FixedUpdate, Update, Invoke and coroutines, LateUpdate, rendering,
        /// OnGUI, end-of-frame coroutines, then the destruction that is due and a pending level load.</summary>
        public static void Frame()
        {
            s_InFrame = true;
            s_FrameCount++;
            s_UnscaledDeltaTime = FrameSeconds;
            s_DeltaTime = FrameSeconds * s_TimeScale;
            s_Time += s_DeltaTime;
            // Real time advances by the simulated frame length and ignores timeScale. In Unity,
            // Time.realtimeSinceStartup follows the wall clock instead.
            s_RealTime += FrameSeconds;
            s_Input = s_InputQueue.Count > 0 ? s_InputQueue.Dequeue() : s_Input.Idle();

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Messages.Call(mb, "Start");
                }

            // Fixed steps catch up with the clock with no upper bound, so a long frame runs as
            // many FixedUpdate calls as it needs. Unity limits a frame's time, and with it the
            // number of fixed steps, by Time.maximumDeltaTime.
            while (s_FixedDeltaTime > 0f && s_FixedTime + s_FixedDeltaTime <= s_Time + Eps)
            {
                s_FixedTime += s_FixedDeltaTime;
                s_InFixedUpdate = true;
                CallAll("FixedUpdate");
                s_InFixedUpdate = false;
                ResumeCoroutines(Wait.FixedUpdate);
            }

            MouseEvents();
            CallAll("Update");
            RunInvokes();
            ResumeCoroutines(Wait.Frame);
            foreach (Component c in s_Components.ToArray())
                if (!(c is MonoBehaviour) && !c.m_Destroyed && c.m_EngineLive) c.EngineUpdate();
            CallAll("LateUpdate");

            foreach (Component c in s_Components.ToArray())
            {
                Renderer r = c as Renderer;
                if (r == null || r.m_Destroyed) continue;
                bool visible = r.isVisible;
                if (visible == r.m_SeenVisible) continue;
                r.m_SeenVisible = visible;
                r.m_GameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
            // OnWillRenderObject goes once per frame to each started behaviour that has an enabled
            // renderer, whenever any camera is live, whether the object is visible or not. Unity
            // calls it once for each camera that sees the object.
            if (Camera.AnyLive())
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    {
                        Renderer r = mb.m_GameObject.GetComponent<Renderer>();
                        if (r != null && r.enabled && Messages.HasMethod(mb.GetType(), "OnWillRenderObject"))
                            Messages.Call(mb, "OnWillRenderObject");
                    }

            s_GuiItems.Clear();
            s_GuiClickUsed = false;
            // OnGUI runs once per frame here. Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            CallAll("OnGUI");
            ResumeCoroutines(Wait.EndOfFrame);

            // Destruction that is due happens only after OnGUI and the end-of-frame coroutines.
            // Unity destroys objects after the Update loop and before rendering.
            for (int i = 0; i < s_PendingDestroy.Count; i++)
            {
                KeyValuePair<Object, double> p = s_PendingDestroy[i];
                if (p.Value <= s_Time + Eps)
                {
                    s_PendingDestroy.RemoveAt(i--);
                    if (!p.Key.m_Destroyed) DestroyNow(p.Key);
                }
            }
            s_InFrame = false;
            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                s_PendingLevel = null;
                LoadLevelNow(level, s_PendingAdditive);
                if (s_PendingOperation != null) s_PendingOperation.m_IsDone = true;
                s_PendingOperation = null;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) yield return mb;
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed && Messages.HasMethod(mb.GetType(), method))
                    Messages.Call(mb, method);
        }

        /// <summary>Sends a message with the value (to a method that takes one) to every live behaviour (OnApplicationPause(true) etc.).</summary>
        public static void SendToAll(string method, object value)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.m_Live && !mb.m_Destroyed && Messages.HasMethod(mb.GetType(), method))
                    Messages.Call(mb, method, value);
        }

        // ---- objects and their life ----

        internal static void RegisterGameObject(GameObject go)
        {
            if (go.m_IsAsset || go.m_InScene) return;
            go.m_InScene = true;
            s_Objects.Add(go);
            foreach (Component c in go.m_Components) if (!s_Components.Contains(c)) s_Components.Add(c);
        }

        internal static Component CreateComponent(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.m_GameObject;
            if (go.m_InScene) s_Components.Add(c);
            if (!go.m_Building && !go.m_IsAsset) RefreshLife(c);
        }

        /// <summary>Calls Awake/OnEnable/OnDisable on everything in the object's tree whose state changed.</summary>
        internal static void RefreshLife(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            foreach (Transform t in go.m_Transform.AllInTree())
            {
                GameObject g = t.m_GameObject;
                if (g.m_Building || g.m_Destroyed) continue;
                foreach (Component c in g.m_Components.ToArray()) RefreshLife(c);
            }
        }

        internal static void RefreshLife(Component c)
        {
            GameObject g = c.m_GameObject;
            if (c.m_Destroyed || (object)g == null || g.m_IsAsset || g.m_Building || !g.m_InScene) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                Behaviour b = c as Behaviour;
                bool on = g.activeInHierarchy && (b == null || b.m_Enabled);
                if (on != c.m_EngineLive)
                {
                    c.m_EngineLive = on;
                    c.EngineLive(on);
                }
                return;
            }
            if (g.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.m_Destroyed) return;
            }
            bool live = mb.m_Awoken && mb.m_Enabled && g.activeInHierarchy;
            if (live && !mb.m_Live)
            {
                mb.m_Live = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!live && mb.m_Live)
            {
                mb.m_Live = false;
                Messages.Call(mb, "OnDisable");
            }
            if (!g.activeInHierarchy) StopCoroutines(mb, x => true);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if (c == null) { obj.m_Destroyed = true; return; }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            EndComponent(c);
            c.m_GameObject.m_Components.Remove(c);
            s_Components.Remove(c);
        }

        // A whole object's components stay reachable (GetComponent) until each has had its OnDestroy.
        static void EndComponent(Component c, bool markDestroyed = true)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Live) { mb.m_Live = false; Messages.Call(mb, "OnDisable"); }
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                mb.m_Invokes.Clear();
            }
            else if (c.m_EngineLive)
            {
                c.m_EngineLive = false;
                c.EngineLive(false);
            }
            if (markDestroyed) c.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<Transform> tree = go.m_Transform.AllInTree().ToList();
            if (!go.m_IsAsset)
            {
                foreach (Transform t in tree)
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Live) { mb.m_Live = false; Messages.Call(mb, "OnDisable"); }
                    }
                foreach (Transform t in tree)
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                        if (!(c is Transform)) EndComponent(c, false);
            }
            Transform parent = go.m_Transform.m_Parent;
            if ((object)parent != null) parent.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            foreach (Transform t in tree)
            {
                GameObject g = t.m_GameObject;
                foreach (Component c in g.m_Components) { c.m_Destroyed = true; s_Components.Remove(c); }
                g.m_Destroyed = true;
                s_Objects.Remove(g);
            }
        }

        // ---- Invoke ----

        internal class InvokeEntry
        {
            public string method;
            public double due;
            public float rate;
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Invokes.Count == 0) continue;
                foreach (InvokeEntry e in mb.m_Invokes.ToArray())
                {
                    if (mb.m_Destroyed || e.due > s_Time + Eps || !mb.m_Invokes.Contains(e)) continue;
                    if (e.rate > 0f) e.due += e.rate; else mb.m_Invokes.Remove(e);
                    if (!Messages.Call(mb, e.method))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + e.method + " couldn't be called.");
                }
            }
        }

        // ---- coroutines ----

        internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Coroutine, Poll }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.owner == (object)owner && !c.done && which(c))
                {
                    c.done = true;
                    s_Coroutines.Remove(c);
                }
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            if (c.owner.m_Destroyed) { Finish(c); return; }
            object current;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
                current = c.routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            if (c.done) return;
            c.waitFrame = s_FrameCount;
            c.waitObject = null;
            // Any yielded object with a public bool isDone is polled each frame until it turns
            // true. Unity waits like this only on its own asynchronous types such as
            // AsyncOperation, and treats other objects as a one-frame wait.
            if (current == null) c.wait = Wait.Frame;
            else if (current is WaitForSeconds) { c.wait = Wait.Seconds; c.waitUntil = s_Time + ((WaitForSeconds)current).m_Seconds; }
            else if (current is WaitForEndOfFrame) c.wait = Wait.EndOfFrame;
            else if (current is WaitForFixedUpdate) c.wait = Wait.FixedUpdate;
            else if (current is Coroutine)
            {
                Coroutine inner = (Coroutine)current;
                if (inner.done) c.wait = Wait.Frame; else { c.wait = Wait.Coroutine; c.waitObject = inner; }
            }
            else if (current is IEnumerator)
            {
                Coroutine inner = StartCoroutine(c.owner, (IEnumerator)current, null);
                if (inner == null || inner.done) c.wait = Wait.Frame; else { c.wait = Wait.Coroutine; c.waitObject = inner; }
            }
            else if (IsDoneProperty(current.GetType()) != null) { c.wait = Wait.Poll; c.waitObject = current; }
            else c.wait = Wait.Frame;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            s_Coroutines.Remove(c);
            foreach (Coroutine w in s_Coroutines.ToArray())
                if (!w.done && w.wait == Wait.Coroutine && w.waitObject == c) Step(w);
        }

        static readonly Dictionary<Type, PropertyInfo> s_IsDone = new Dictionary<Type, PropertyInfo>();

        static PropertyInfo IsDoneProperty(Type t)
        {
            PropertyInfo p;
            if (!s_IsDone.TryGetValue(t, out p))
            {
                p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.PropertyType != typeof(bool)) p = null;
                s_IsDone[t] = p;
            }
            return p;
        }

        static void ResumeCoroutines(Wait phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.done) continue;
                bool ready;
                switch (c.wait)
                {
                    case Wait.Frame: ready = phase == Wait.Frame && c.waitFrame < s_FrameCount; break;
                    case Wait.Seconds: ready = phase == Wait.Frame && c.waitFrame < s_FrameCount && c.waitUntil <= s_Time + Eps; break;
                    case Wait.EndOfFrame: ready = phase == Wait.EndOfFrame; break;
                    case Wait.FixedUpdate: ready = phase == Wait.FixedUpdate; break;
                    case Wait.Poll: ready = phase == Wait.Frame && (bool)IsDoneProperty(c.waitObject.GetType()).GetValue(c.waitObject, null); break;
                    default: ready = false; break;
                }
                if (ready) Step(c);
            }
        }

        // ---- levels ----

        internal static void RequestLevel(string name, bool additive, AsyncOperation operation)
        {
            s_PendingLevel = name;
            s_PendingAdditive = additive;
            s_PendingOperation = operation;
        }

        /// <summary>Ends the scene's objects (but those kept by DontDestroyOnLoad), then asks the
        /// start for the named scene's objects and tells every behaviour OnLevelWasLoaded.</summary>
        public static void LoadLevelNow(string name, bool additive)
        {
            int index = SceneNames.IndexOf(name);
            if (!additive)
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            if (!additive)
            {
                s_LoadedLevel = index;
                s_LoadedLevelName = name;
                s_LevelLoadTime = s_Time;
            }
            if (SceneLoader != null) SceneLoader(name);
            SendToAll("OnLevelWasLoaded", index);
        }

        // ---- finding ----

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
        }

        /// <summary>The objects at the top of the scene's hierarchy.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in SceneObjects()) if ((object)go.m_Transform.m_Parent == null) yield return go;
        }

        internal static IEnumerable<Object> FindLiveObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject go in SceneObjects()) if (includeInactive || go.activeInHierarchy) yield return go;
                if (type == typeof(GameObject)) yield break;
            }
            foreach (Component c in s_Components.ToArray())
            {
                if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                if (!includeInactive)
                {
                    if (!c.m_GameObject.activeInHierarchy) continue;
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.m_Enabled) continue;
                }
                yield return c;
            }
        }

        internal static GameObject FindGameObject(string name, bool includeInactive)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Func<GameObject, bool> ok = g => includeInactive || g.activeInHierarchy;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in SceneObjects()) if (go.m_Name == name && ok(go)) return go;
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (GameObject go in fromRoot ? Roots() : SceneObjects())
            {
                if (go.m_Name != first) continue;
                Transform t = rest.Length == 0 ? go.m_Transform : go.m_Transform.Find(rest);
                if ((object)t != null && ok(t.m_GameObject)) return t.m_GameObject;
            }
            return null;
        }

        /// <summary>An object by name or path ("Menu/Buttons/Play"), active or not.</summary>
        public static GameObject Find(string path) { return FindGameObject(path, true); }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static bool s_GameLoaded;

        /// <summary>A component type by its name or full name, from the loaded assemblies
        /// (the game's Assembly-CSharp first, then the engine's).</summary>
        public static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            if (!s_GameLoaded)
            {
                s_GameLoaded = true;
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            }
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            IEnumerable<Assembly> ordered = all.Where(a => a.GetName().Name == "Assembly-CSharp")
                .Concat(all.Where(a => a == typeof(Engine).Assembly))
                .Concat(all.Where(a => a.GetName().Name != "Assembly-CSharp" && a != typeof(Engine).Assembly));
            foreach (Assembly a in ordered)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    if ((t.Name == name || t.FullName == name) && typeof(Object).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }

        internal static bool TypeHasName(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
            return false;
        }

        // ---- clicks ----

        /// <summary>Clicks the object as a player's tap on it would: each ClickHandler in turn until one takes it.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null) return false;
            foreach (Func<GameObject, bool> handler in ClickHandlers.ToArray())
                if (handler(go)) return true;
            return false;
        }

        static GameObject s_MouseTarget;

        // The collider under the mouse, seen through the main camera.
        static GameObject UnderMouse()
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            List<KeyValuePair<Collider, float>> hits = Physics.Hits(cam.ScreenPointToRay(s_Input.mouse), Mathf.Infinity, Physics.kDefaultRaycastLayers);
            return hits.Count == 0 ? null : hits[0].Key.m_GameObject;
        }

        // Unity's mouse events on colliders: OnMouseDown, OnMouseDrag while held, OnMouseUp, and
        // OnMouseUpAsButton when released over the object it went down on.
        static void MouseEvents()
        {
            if (s_Input.down[0])
            {
                s_MouseTarget = UnderMouse();
                if (s_MouseTarget != null) s_MouseTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (s_Input.held[0] && s_MouseTarget != null)
                s_MouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            if (s_Input.up[0] && s_MouseTarget != null)
            {
                GameObject target = s_MouseTarget;
                s_MouseTarget = null;
                target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (UnderMouse() == target) target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        static bool MouseClick(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            bool target = false;
            foreach (Component c in go.m_Components)
                if (c is Collider || TypeHasName(c.GetType(), "GUIElement")) target = true;
            if (!target) return false;
            // The three mouse messages go out at once, with no ray from the camera. A collider in
            // front or a missing camera does not stop them, and no OnMouseDrag is sent. In Unity,
            // these messages need a real press and release with a raycast hit on this collider.
            go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        // ---- printing ----

        /// <summary>The object's subtree: each object with its active state, each component with its
        /// enabled state and the text it gives for the host (DescribeForHost).</summary>
        public static string Describe(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            Describe(go, 0, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            string pad = new string(' ', depth * 2);
            sb.Append(pad).Append(go.m_Name);
            if (!go.m_ActiveSelf) sb.Append(" (inactive)");
            else if (!go.activeInHierarchy) sb.Append(" (inactive parent)");
            sb.AppendLine();
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed) continue;
                string d = null;
                try { d = c.DescribeForHost(); }
                catch (Exception e) { d = "<" + e.GetType().Name + ">"; }
                if (c is Transform && d == null) continue;
                sb.Append(pad).Append("  + ").Append(c.GetType().Name);
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Enabled) sb.Append(" (disabled)");
                if (!string.IsNullOrEmpty(d)) sb.Append(": ").Append(d);
                sb.AppendLine();
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                if (!t.m_Destroyed) Describe(t.m_GameObject, depth + 1, sb);
        }
    }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Puts a new object into the scene (under the parent, if any) with the components, as the editor
        /// would. Held, it does not come alive (Awake, OnEnable) until Release, so that fields can be set
        /// first (Engine.SetMember), as a scene's saved objects are.
        /// </summary>
        public static GameObject Spawn(string name, Transform parent, bool hold, params Type[] components)
        {
            GameObject go = new GameObject(name, false);
            if ((object)parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (Type t in components) go.AddComponent(t);
            if (!hold) Release(go);
            return go;
        }

        /// <summary>Lets a held object come alive.</summary>
        public static void Release(GameObject go)
        {
            if (!go.m_Building) return;
            go.m_Building = false;
            RefreshLife(go);
        }
    }
}
