// Stand-in for the Unity engine (UnityEngine.GUI): immediate-mode controls draw nothing; a button
// answers true in the OnGUI of the frame where a tap of the start's script is released inside it.
// What was drawn in the last frame is kept for the start (Engine.GuiItems).
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class GUI
    {
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>True when the start's tap is released inside the rect (GUI coordinates: origin top-left).</summary>
        internal static bool Clicked(Rect position)
        {
            if (!enabled || !Engine.s_Input.guiClick || Engine.s_GuiClickUsed) return false;
            Vector3 m = Engine.s_Input.mouse;
            Vector2 p = new Vector2(m.x, Screen.height - m.y);
            Vector3 local = matrix.inverse.MultiplyPoint3x4(new Vector3(p.x, p.y, 0f));
            if (!position.Contains(new Vector2(local.x, local.y))) return false;
            Engine.s_GuiClickUsed = true;
            changed = true;
            return true;
        }

        internal static void Drawn(string kind, Rect position, string text)
        {
            Engine.s_GuiItems.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0} \"{1}\" at ({2}, {3}, {4}, {5})", kind, text, position.x, position.y, position.width, position.height));
        }

        public static bool Button(Rect position, string text) { Drawn("Button", position, text); return Clicked(position); }
        public static bool RepeatButton(Rect position, string text) { Drawn("RepeatButton", position, text); return Clicked(position); }
        public static void Label(Rect position, string text) { Drawn("Label", position, text); }
        public static void Box(Rect position, string text) { Drawn("Box", position, text); }
        public static string TextField(Rect position, string text) { Drawn("TextField", position, text); return text; }

        public static bool Toggle(Rect position, bool value, string text)
        {
            Drawn("Toggle", position, text + (value ? " [x]" : " [ ]"));
            return Clicked(position) ? !value : value;
        }
    }

    public static partial class Engine
    {
        internal static readonly List<string> s_GuiItems = new List<string>();
        internal static bool s_GuiClickUsed;

        /// <summary>The GUI controls drawn by OnGUI in the last frame, one line each.</summary>
        public static IList<string> GuiItems { get { return s_GuiItems.AsReadOnly(); } }
    }
}
