// Runs the start's input script, a command a line:
//   frames N                      run N frames
//   seconds S                     run frames for S simulated seconds
//   wait S                        run frames for S seconds at the wall clock's pace, so that answers of the
//                                 server's stand-in come in as they would on a device
//   click PATH                    a tap on the object (an NGUI widget, a collider)
//   tap P                         a tap at a screen point P (runs 2 frames); a point P is X Y, screen pixels
//                                 counted from the top-left corner, or tile:X,Z, the level tile X,Z (its
//                                 ground point, world X, 0, Z) as the level's main camera shows it
//   hold P S                      a finger held on P for S seconds, then lifted
//   swipe P1 P2 S                 a finger put on P1, moved evenly to P2 over S seconds, then lifted there
//   pinch P1 P2 P3 P4 S           two fingers: one moves from P1 to P2, the other from P3 to P4 over S seconds
//   drag PATH TARGET [DX DY]      an NGUI drag: OnPress(true) on PATH's object, OnDrag over 10 frames, then
//                                 over TARGET (UICamera.hoveredObject) OnPress(false) and OnDrop on TARGET;
//                                 the finger moves DX, DY pixels (right, down), by default from PATH's screen
//                                 point to TARGET's. Paths with spaces go in double quotes
//   key NAME                      a key press, e.g. escape, space (runs 2 frames)
//   print [PATH]                  the object's subtree (or the whole scene)
//   gui                           the GUI controls drawn in the last frame
//   spawn NAME [Component…]       a new object (NAME may be a path under an existing object) with components
//   set PATH Component.field VALUE   an inspector field, VALUE as in views (numbers, text, @path, res:path…);
//                                 set PATH active|tag|layer VALUE for the object itself
//   call PATH Component.Method [ARG…]   a public instance method of a component, as another script would call it (ARGs
//                                 as set's VALUEs; a left-out optional one takes its default); prints what it returns
//   load SCENE                    load a scene as Application.LoadLevel does
//   view RESOURCE                 put a view (a prefab under Resources) into the scene
//   pause on|off                  the app goes to the background and back (OnApplicationPause)
//   time                          the simulated clock
//   server [stop|bad-signature]   the calls the game server's stand-in took (method, path, status, the
//                                 request's decrypted parameters); stop: it stops listening (unreachable);
//                                 bad-signature: it signs its answers with another key from now on
//   files                         the files under Application.persistentDataPath, with their sizes
//   sign-in facebook ID [FRIEND…] | play-games   the player signs in on the device: Facebook's next login
//                                 (as user ID, with these friends who play) or Play Games' next connect
//                                 succeeds, when the game asks
//   sign-out facebook | play-games     the player signs out on the device
//   # …                           a comment
// A name or path with spaces may be given in double quotes ("Main Camera").
// A spawned object comes alive (Awake, OnEnable) when the next command that is not spawn or set runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    public sealed class ScriptRunner
    {
        readonly TextWriter m_Out;
        readonly List<GameObject> m_Held = new List<GameObject>();

        public int Errors { get; private set; }

        public ScriptRunner(TextWriter output) { m_Out = output; }

        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Execute(line);
                if (Engine.QuitRequested)
                {
                    m_Out.WriteLine("(the game quit)");
                    return;
                }
            }
            ReleaseHeld();
        }

        public void Run(string script) { Run(new StringReader(script)); }

        public void Execute(string line)
        {
            string text = line.Trim();
            if (text.Length == 0 || text.StartsWith("#")) return;
            m_Out.WriteLine("> " + text);
            string[] words = Words(text);
            string command = words[0].ToLowerInvariant();
            if (command != "spawn" && command != "set") ReleaseHeld();
            try
            {
                switch (command)
                {
                    case "frames": Engine.RunFrames(int.Parse(Arg(words, 1))); break;
                    case "seconds": Engine.RunSeconds(Float(Arg(words, 1))); break;
                    case "wait": Wait(Float(Arg(words, 1))); break;
                    case "click": Click(Rest(text, 1)); break;
                    case "tap":
                        int at = 1;
                        Vector2 p = Point(words, ref at);
                        Engine.Tap(p.x, p.y);
                        Engine.RunFrames(2);
                        break;
                    case "hold": case "swipe": case "pinch": Fingers(words, command == "hold" ? 1 : command == "swipe" ? 2 : 4); break;
                    case "drag": Drag(words); break;
                    case "key":
                        Engine.Key(Arg(words, 1));
                        Engine.RunFrames(2);
                        break;
                    case "print": Print(words.Length > 1 ? Rest(text, 1) : null); break;
                    case "gui":
                        foreach (string item in Engine.GuiItems) m_Out.WriteLine(item);
                        break;
                    case "spawn": Spawn(Arg(words, 1), words.Skip(2).ToArray()); break;
                    case "set": Set(Arg(words, 1), Arg(words, 2), Rest(text, 3)); break;
                    case "call": Call(Arg(words, 1), Arg(words, 2), words.Skip(3).ToArray()); break;
                    case "load": Engine.LoadLevelNow(Rest(text, 1), false); break;
                    case "view": View(Rest(text, 1)); break;
                    case "pause":
                        Engine.SendToAll("OnApplicationPause", Arg(words, 1) != "off");
                        break;
                    case "server": Server(words.Length > 1 ? words[1] : null); break;
                    case "sign-in": case "sign-out": SignIn(command == "sign-in", Arg(words, 1), words); break;
                    case "files":
                        foreach (string f in Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                            m_Out.WriteLine(Path.GetRelativePath(Application.persistentDataPath, f) + " " + new FileInfo(f).Length + " bytes");
                        break;
                    case "time":
                        m_Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.###} s, frame {1}", Time.time, Time.frameCount));
                        break;
                    default: throw new ArgumentException("unknown command " + words[0]);
                }
            }
            catch (Exception e)
            {
                Error(e.Message);
            }
        }

        void Error(string message)
        {
            Errors++;
            m_Out.WriteLine("! " + message);
        }

        static string Arg(string[] words, int i)
        {
            if (i >= words.Length) throw new ArgumentException(words[0] + ": argument missing");
            return words[i];
        }

        // The words of a line; "a name with spaces" in double quotes is one word.
        static string[] Words(string text)
        {
            List<string> words = new List<string>();
            int i = 0;
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                if (i >= text.Length) break;
                int start = i;
                if (text[i] == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    if (end < 0) end = text.Length;
                    words.Add(text.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    while (i < text.Length && !char.IsWhiteSpace(text[i])) i++;
                    words.Add(text.Substring(start, i - start));
                }
            }
            return words.ToArray();
        }

        // The text after the first n words (a path may hold spaces, or be quoted).
        static string Rest(string text, int n)
        {
            string rest = text;
            for (int i = 0; i < n; i++)
            {
                rest = rest.TrimStart();
                int sp = rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : rest.IndexOfAny(new[] { ' ', '\t' });
                if (sp <= 0 || sp >= rest.Length) throw new ArgumentException(text.Split(' ')[0] + ": argument missing");
                rest = rest.Substring(sp);
            }
            rest = rest.Trim();
            return n < 3 && rest.Length > 1 && rest.StartsWith("\"") && rest.EndsWith("\"") ? rest.Substring(1, rest.Length - 2) : rest;
        }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        // A screen point of the script from words[i] on (X Y from the top-left, or tile:X,Z), in Unity's
        // screen pixels (origin bottom-left); i moves past it.
        static Vector2 Point(string[] words, ref int i)
        {
            string w = Arg(words, i);
            if (w.StartsWith("tile:"))
            {
                i++;
                string[] xz = w.Substring(5).Split(',');
                if (xz.Length != 2) throw new ArgumentException("a tile is tile:X,Z, not " + w);
                Camera cam = CameraSelection.getMainCamera();
                if (cam == null) throw new ArgumentException("no main camera for " + w);
                return cam.WorldToScreenPoint(new Vector3(Float(xz[0]), 0f, Float(xz[1])));
            }
            Vector2 p = new Vector2(Float(w), Screen.height - Float(Arg(words, i + 1)));
            i += 2;
            return p;
        }

        // hold (one point), swipe (from, to), pinch (from, to of each of two fingers), then seconds.
        static void Fingers(string[] words, int points)
        {
            int at = 1;
            Vector2[] p = new Vector2[points];
            for (int k = 0; k < points; k++) p[k] = Point(words, ref at);
            float seconds = Float(Arg(words, at));
            Vector2[] from = points == 1 ? p : points == 2 ? new[] { p[0] } : new[] { p[0], p[2] };
            Vector2[] to = points == 1 ? p : points == 2 ? new[] { p[1] } : new[] { p[1], p[3] };
            Engine.RunFrames(Engine.Touch(from, to, seconds));
        }

        void Drag(string[] words)
        {
            GameObject go = Find(Arg(words, 1)), target = Find(Arg(words, 2));
            Vector2? delta = null;
            if (words.Length > 3) delta = new Vector2(Float(words[3]), -Float(Arg(words, 4)));
            const int frames = 10;
            if (!UICamera.Drag(go, target, delta, frames)) Error("nothing took the drag of " + words[1]);
            else Engine.RunFrames(frames + 2);
        }

        static GameObject Find(string path)
        {
            GameObject go = Engine.Find(path);
            // A first part "Name*" is the object whose name begins with Name (the game adds a robot's
            // start cell and its id to the robot's name).
            string first = path.Split('/')[0];
            if (go == null && first.EndsWith("*"))
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                    if (t.name.StartsWith(first.TrimEnd('*')) && (go = path == first ? t.gameObject : t.Find(path.Substring(first.Length + 1))?.gameObject) != null) break;
            if (go == null) throw new ArgumentException("no object " + path);
            return go;
        }

        void ReleaseHeld()
        {
            foreach (GameObject go in m_Held) Engine.Release(go);
            m_Held.Clear();
        }

        void Server(string what)
        {
            GameServer.Server server = Program.Server;
            if (server == null) throw new ArgumentException("no game server stand-in");
            switch (what)
            {
                case null:
                    if (server.Requests.Length == 0) m_Out.WriteLine("(no calls)");
                    foreach (GameServer.Request r in server.Requests)
                        m_Out.WriteLine(r.Method + " " + r.Path + " -> " + r.Status + (r.Params != null ? " " + r.Params : ""));
                    break;
                case "stop": server.Stop(); break;
                case "bad-signature": server.SignWithWrongKey = true; break;
                default: throw new ArgumentException("server: stop or bad-signature");
            }
        }

        static void SignIn(bool signIn, string service, string[] words)
        {
            switch (service)
            {
                case "facebook":
                    SPFacebook.SignInForTests(signIn ? Arg(words, 2) : null, signIn ? "token-" + words[2] : null, words.Skip(3).ToArray());
                    if (!signIn) SA_Singleton<SPFacebook>.instance.Logout();
                    break;
                case "play-games":
                    GooglePlayConnection.SignInForTests(signIn);
                    if (!signIn) SA_Singleton<GooglePlayConnection>.instance.disconnect();
                    break;
                default: throw new ArgumentException(words[0] + ": facebook or play-games");
            }
        }

        static void Wait(float seconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int frame = 1; frame * Engine.FrameSeconds <= seconds + 1e-4f; frame++)
            {
                Engine.RunFrames(1);
                int ahead = (int)(frame * Engine.FrameSeconds * 1000f - clock.ElapsedMilliseconds);
                if (ahead > 0) System.Threading.Thread.Sleep(ahead);
            }
        }

        void Click(string path)
        {
            if (!Engine.Click(Find(path))) Error("nothing took the click on " + path);
            Engine.RunFrames(1);
        }

        void Print(string path)
        {
            if (path == null)
            {
                int n = 0;
                foreach (GameObject root in Engine.Roots()) { m_Out.Write(Engine.Describe(root)); n++; }
                if (n == 0) m_Out.WriteLine("(no objects)");
            }
            else
                m_Out.Write(Engine.Describe(Find(path)));
        }

        void Spawn(string path, string[] components)
        {
            Transform parent = null;
            string name = path;
            int slash = path.LastIndexOf('/');
            if (slash >= 0)
            {
                parent = Find(path.Substring(0, slash)).transform;
                name = path.Substring(slash + 1);
            }
            List<Type> types = new List<Type>();
            foreach (string c in components)
            {
                Type t = Engine.FindType(c);
                if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new ArgumentException("no component type " + c);
                types.Add(t);
            }
            m_Held.Add(Engine.Spawn(name, parent, true, types.ToArray()));
        }

        void Set(string path, string member, string value)
        {
            GameObject go = Find(path);
            int dot = member.IndexOf('.');
            if (dot < 0) { Engine.SetMember(go, member, value, null); return; }
            string typeName = member.Substring(0, dot);
            Component c = go.GetComponent(typeName);
            if (c == null) throw new ArgumentException("no " + typeName + " on " + path);
            Engine.SetMember(c, member.Substring(dot + 1), value, null);
        }

        void Call(string path, string member, string[] args)
        {
            int dot = member.IndexOf('.');
            Component c = dot < 0 ? null : Find(path).GetComponent(member.Substring(0, dot));
            if (c == null) throw new ArgumentException("no " + (dot < 0 ? member : member.Substring(0, dot)) + " on " + path);
            System.Reflection.MethodInfo m = c.GetType().GetMethod(member.Substring(dot + 1), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (m == null) throw new ArgumentException(c.GetType().Name + " has no public instance method " + member.Substring(dot + 1));
            System.Reflection.ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i < args.Length ? Engine.ParseValue(args[i], ps[i].ParameterType, null) : ps[i].DefaultValue;
            object result = m.Invoke(c, values);
            if (m.ReturnType != typeof(void)) m_Out.WriteLine(result == null ? "null" : result.ToString());
        }

        void View(string resource)
        {
            GameObject prefab = Resources.Load(resource, typeof(GameObject)) as GameObject;
            if (prefab == null) throw new ArgumentException("no view " + resource);
            GameObject copy = UnityEngine.Object.Instantiate(prefab);
            copy.name = prefab.name;
        }
    }
}
