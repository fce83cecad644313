// Stand-in for the Unity engine (UnityEngine.Input): mouse, touches and keys as the start's script feeds
// them (Engine.Tap, Engine.Touch, Engine.Key), one input state a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class Input
    {
        public static Vector3 mousePosition { get { return Engine.s_Input.mouse; } }
        public static bool mousePresent { get { return true; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool simulateMouseWithTouches { get; set; }
        public static bool anyKey { get { return Engine.s_Input.keys.Count > 0 || Engine.s_Input.held[0] || Engine.s_Input.held[1] || Engine.s_Input.held[2]; } }
        public static bool anyKeyDown { get { return Engine.s_Input.keysDown.Count > 0 || Engine.s_Input.down[0] || Engine.s_Input.down[1] || Engine.s_Input.down[2]; } }
        public static string inputString { get { return string.Concat(Engine.s_Input.keysDown.FindAll(k => k.Length == 1)); } }
        public static Vector3 acceleration { get { return Engine.s_Input.acceleration; } }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && Engine.s_Input.held[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && Engine.s_Input.down[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && Engine.s_Input.up[button]; }

        /// <summary>Fingers on the screen this frame (a tap from the start is one touch: Began, then Ended).</summary>
        public static int touchCount { get { return Engine.s_Input.touches.Count; } }

        public static bool GetKey(string name) { return Engine.s_Input.keys.Contains(KeyName(name)); }
        public static bool GetKeyDown(string name) { return Engine.s_Input.keysDown.Contains(KeyName(name)); }
        public static bool GetKeyUp(string name) { return Engine.s_Input.keysUp.Contains(KeyName(name)); }

        // Buttons of Unity's default input settings.
        static readonly Dictionary<string, string[]> s_Buttons = new Dictionary<string, string[]>
        {
            { "Fire1", new[] { "left ctrl", "mouse 0" } },
            { "Fire2", new[] { "left alt", "mouse 1" } },
            { "Fire3", new[] { "left shift", "mouse 2" } },
            { "Jump", new[] { "space" } },
            { "Submit", new[] { "return", "enter" } },
            { "Cancel", new[] { "escape" } },
        };

        static bool Button(string name, Func<string, bool> key, Func<int, bool> mouse)
        {
            string[] keys;
            if (!s_Buttons.TryGetValue(name, out keys)) keys = new[] { KeyName(name) };
            foreach (string k in keys)
            {
                if (k.StartsWith("mouse ") ? mouse(k[6] - '0') : key(k)) return true;
            }
            return false;
        }

        public static bool GetButton(string buttonName) { return Button(buttonName, GetKey, GetMouseButton); }
        public static bool GetButtonDown(string buttonName) { return Button(buttonName, GetKeyDown, GetMouseButtonDown); }
        public static bool GetButtonUp(string buttonName) { return Button(buttonName, GetKeyUp, GetMouseButtonUp); }

        /// <summary>Horizontal/Vertical from the arrow and WASD keys held this frame; other axes 0.</summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            Func<string, string, float> pair = (pos, neg) => (GetKey(pos) ? 1f : 0f) - (GetKey(neg) ? 1f : 0f);
            switch (axisName)
            {
                case "Horizontal": return Mathf.Clamp(pair("right", "left") + pair("d", "a"), -1f, 1f);
                case "Vertical": return Mathf.Clamp(pair("up", "down") + pair("w", "s"), -1f, 1f);
                default: return 0f;
            }
        }

        public static void ResetInputAxes() { }

        /// <summary>Unity's key name for a KeyCode name or key name ("Escape" -> "escape", "UpArrow" -> "up").</summary>
        internal static string KeyName(string name)
        {
            if (name == null) return "";
            string n = name.Trim();
            if (n.EndsWith("Arrow") && n.Length > 5) n = n.Substring(0, n.Length - 5);
            else if (n.StartsWith("Alpha") && n.Length == 6) n = n.Substring(5);
            else if (n == "Return" || n == "KeypadEnter") n = n == "Return" ? "return" : "enter";
            else if (n.StartsWith("Left") || n.StartsWith("Right"))
            {
                string side = n.StartsWith("Left") ? "left" : "right";
                string rest = n.Substring(side.Length);
                if (rest == "Control") rest = "ctrl";
                if (rest.Length > 0 && char.IsUpper(rest[0])) n = side + " " + rest;
            }
            return n.ToLowerInvariant();
        }
    }

    public static partial class Engine
    {
        internal sealed class InputFrame
        {
            public Vector3 mouse;
            public bool[] held = new bool[3];
            public bool[] down = new bool[3];
            public bool[] up = new bool[3];
            public List<string> keys = new List<string>();
            public List<string> keysDown = new List<string>();
            public List<string> keysUp = new List<string>();
            public List<Touch> touches = new List<Touch>();
            public Vector3 acceleration = new Vector3(0f, 0f, -1f);
            public bool guiClick;

            // The state of the next frame with nothing new: held buttons, keys and fingers stay held.
            public InputFrame Idle()
            {
                InputFrame f = new InputFrame { mouse = mouse, acceleration = acceleration };
                for (int i = 0; i < 3; i++) f.held[i] = held[i];
                f.keys.AddRange(keys);
                foreach (Touch t in touches)
                    if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                        f.touches.Add(new Touch(t.fingerId, t.position, TouchPhase.Stationary) { m_TimeDelta = FrameSeconds });
                return f;
            }
        }

        internal static InputFrame s_Input = new InputFrame();
        internal static readonly Queue<InputFrame> s_InputQueue = new Queue<InputFrame>();

        static InputFrame Last() { InputFrame last = s_Input; foreach (InputFrame f in s_InputQueue) last = f; return last; }

        /// <summary>
        /// A tap at a screen point (Unity's screen pixels: origin bottom-left): the button goes down in the
        /// next frame and up in the frame after (when GUI.Button answers). Run two frames to complete it.
        /// </summary>
        public static void Tap(float x, float y)
        {
            Vector2[] at = { new Vector2(x, y) };
            Touch(at, at, 0f);
            Last().guiClick = true;
        }

        /// <summary>
        /// Fingers on the screen (Unity's screen pixels): finger i goes down at from[i] in the next frame,
        /// moves evenly to to[i] over the seconds (Moved, or Stationary while it stays) and is lifted there
        /// in the frame after them. The mouse's left button follows finger 0. Returns the frames it takes.
        /// </summary>
        public static int Touch(Vector2[] from, Vector2[] to, float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
            InputFrame f = Last();
            for (int k = 0; k <= n; k++)
            {
                f = f.Idle();
                f.touches.Clear();
                for (int i = 0; i < from.Length; i++)
                {
                    Vector2 p = Vector2.Lerp(from[i], to[i], (float)k / n);
                    Vector2 delta = k == 0 ? Vector2.zero : p - Vector2.Lerp(from[i], to[i], (float)(k - 1) / n);
                    TouchPhase phase = k == 0 ? TouchPhase.Began : k == n ? TouchPhase.Ended : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
                    f.touches.Add(new Touch(i, p, phase) { m_PositionDelta = delta, m_TimeDelta = k == 0 ? 0f : FrameSeconds });
                }
                f.mouse = from.Length > 0 ? (Vector3)f.touches[0].position : f.mouse;
                f.held[0] = k < n;
                f.down[0] = k == 0;
                f.up[0] = k == n;
                s_InputQueue.Enqueue(f);
            }
            return n + 1;
        }

        /// <summary>A key press by Unity key name or KeyCode name ("space", "Escape"): down in the next
        /// frame, up in the frame after.</summary>
        public static void Key(string name)
        {
            string k = Input.KeyName(name);
            InputFrame press = Last().Idle();
            press.keys.Add(k);
            press.keysDown.Add(k);
            InputFrame release = press.Idle();
            release.keys.Remove(k);
            release.keysUp.Add(k);
            s_InputQueue.Enqueue(press);
            s_InputQueue.Enqueue(release);
        }

        /// <summary>Sets the device's acceleration (Input.acceleration) from the next frame on.</summary>
        public static void Tilt(Vector3 acceleration)
        {
            InputFrame f = Last().Idle();
            f.acceleration = acceleration;
            s_InputQueue.Enqueue(f);
        }
    }
}
