// Stand-in for the Unity engine (4.x API): immediate-mode GUI styling and layout, legacy GUI elements
// (GUIText, GUITexture, GUILayer hit tests) and the GUI event. Nothing is drawn; sizes are measured
// from the text (a character is half the font size wide), and hit tests use the elements' screen rects.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextClipping
    {
        Overflow = 0,
        Clip = 1
    }

    public enum ImagePosition
    {
        ImageLeft = 0,
        ImageAbove = 1,
        ImageOnly = 2,
        TextOnly = 3
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal
        {
            get { return left + right; }
        }

        public int vertical
        {
            get { return top + bottom; }
        }
    }

    public sealed class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";

        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        public GUIContent(string text, Texture image)
        {
            this.text = text;
            this.image = image;
        }

        public GUIContent(GUIContent src)
        {
            text = src.text;
            image = src.image;
            tooltip = src.tooltip;
        }

        public static GUIContent none
        {
            get { return new GUIContent(""); }
        }
    }

    public sealed class GUIStyle
    {
        /// <summary>The size Unity's default font draws at when fontSize is 0.</summary>
        internal const int DefaultFontSize = 13;

        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public RectOffset margin = new RectOffset();
        public RectOffset border = new RectOffset();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle = FontStyle.Normal;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public TextClipping clipping = TextClipping.Overflow;
        public ImagePosition imagePosition = ImagePosition.ImageLeft;
        public bool wordWrap;
        public bool richText = true;
        public bool stretchWidth = true;
        public bool stretchHeight;
        public float fixedWidth;
        public float fixedHeight;
        public Vector2 contentOffset;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            normal = Copy(other.normal);
            hover = Copy(other.hover);
            active = Copy(other.active);
            focused = Copy(other.focused);
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            clipping = other.clipping;
            imagePosition = other.imagePosition;
            wordWrap = other.wordWrap;
            richText = other.richText;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            contentOffset = other.contentOffset;
        }

        private static GUIStyleState Copy(GUIStyleState s)
        {
            GUIStyleState c = new GUIStyleState();
            c.background = s.background;
            c.textColor = s.textColor;
            return c;
        }

        public static GUIStyle none
        {
            get { return new GUIStyle(); }
        }

        public static implicit operator GUIStyle(string str)
        {
            GUISkin skin = GUI.skin;
            GUIStyle s = skin == null ? null : skin.FindStyle(str);
            return s ?? new GUIStyle();
        }

        public float lineHeight
        {
            // Unity takes the line height from the font; this stub rounds 1.2 times the font size,
            // so the default 13 gives 16.
            get { return Mathf.Round((fontSize > 0 ? fontSize : DefaultFontSize) * 1.2f); }
        }

        /// <summary>The text's size: the longest line at half the font size a character, a line height a line.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string text = content == null || content.text == null ? "" : content.text;
            int size = fontSize > 0 ? fontSize : DefaultFontSize;
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = System.Math.Max(longest, l.Length);
            // The style's font and fontStyle play no part here, and an image is always added
            // beside the text whatever imagePosition says, whereas Unity measures with the font
            // and places or drops the image by imagePosition.
            float w = longest * size * 0.5f + padding.horizontal;
            float h = lines.Length * lineHeight + padding.vertical;
            if (content != null && content.image != null)
            {
                w += content.image.width;
                h = Mathf.Max(h, content.image.height);
            }
            return new Vector2(fixedWidth > 0f ? fixedWidth : w, fixedHeight > 0f ? fixedHeight : h);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            Vector2 one = CalcSize(content);
            if (!wordWrap || width <= 0f || one.x <= width) return one.y;
            // The stub counts wrapped lines as the one-line width divided by the given width,
            // rounded up (130 over 50 gives 3), without breaking at words as Unity does.
            int lines = Mathf.CeilToInt(one.x / width);
            return lines * lineHeight + padding.vertical;
        }
    }

    public sealed partial class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle textArea = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
        public GUIStyle window = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s == null) Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return s ?? new GUIStyle();
        }

        public GUIStyle FindStyle(string styleName)
        {
            switch (styleName == null ? "" : styleName.ToLowerInvariant())
            {
                case "box": return box;
                case "label": return label;
                case "textfield": return textField;
                case "textarea": return textArea;
                case "button": return button;
                case "toggle": return toggle;
                case "window": return window;
            }
            foreach (GUIStyle s in customStyles)
            {
                if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
            }
            return null;
        }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;

        internal GUILayoutOption(string kind, float value)
        {
            m_Kind = kind;
            m_Value = value;
        }
    }

    /// <summary>Automatic layout: areas and horizontal groups place each control after the previous one.</summary>
    public static class GUILayout
    {
        private sealed class Group
        {
            public Rect rect;
            public bool horizontal;
            public float cursor;
        }

        private static readonly Stack<Group> s_Groups = new Stack<Group>();

        private static Group Current
        {
            get
            {
                if (s_Groups.Count == 0)
                {
                    Group root = new Group();
                    root.rect = new Rect(0f, 0f, Screen.width, Screen.height);
                    s_Groups.Push(root);
                }
                return s_Groups.Peek();
            }
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption("width", width);
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption("expandWidth", expand ? 1f : 0f);
        }

        public static void BeginArea(Rect screenRect)
        {
            Group g = new Group();
            g.rect = screenRect;
            s_Groups.Push(g);
        }

        public static void EndArea()
        {
            if (s_Groups.Count > 0) s_Groups.Pop();
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Group g = new Group();
            g.rect = Next(0f, 0f, options, false);
            g.horizontal = true;
            s_Groups.Push(g);
        }

        public static void EndHorizontal()
        {
            if (s_Groups.Count == 0) return;
            Group g = s_Groups.Pop();
            if (s_Groups.Count > 0 && !Current.horizontal) Current.cursor += g.rect.height;
        }

        /// <summary>
        /// Unlike Unity, which inserts space that pushes later controls apart, this stub adds
        /// nothing and moves no cursor.
        /// </summary>
        public static void FlexibleSpace()
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(text, GUI.skin != null ? GUI.skin.label : new GUIStyle(), options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Vector2 size = style.CalcSize(new GUIContent(text));
            GUI.Label(Next(size.x, size.y, options, true), text, style);
        }

        /// <summary>The rect of the next control in the current group; the cursor moves past it.</summary>
        private static Rect Next(float w, float h, GUILayoutOption[] options, bool advance)
        {
            Group g = Current;
            if (options != null)
            {
                foreach (GUILayoutOption o in options)
                {
                    if (o.m_Kind == "width") w = o.m_Value;
                    else if (o.m_Kind == "height") h = o.m_Value;
                    else if (o.m_Kind == "expandWidth" && o.m_Value > 0f && !g.horizontal) w = g.rect.width;
                }
            }
            // Controls are placed in one pass as they are called, without Unity's separate Layout
            // event, and expandWidth widens a control only in a vertical group.
            Rect r = g.horizontal
                ? new Rect(g.rect.x + g.cursor, g.rect.y, w, h)
                : new Rect(g.rect.x, g.rect.y + g.cursor, w, h);
            if (advance) g.cursor += g.horizontal ? w : h;
            if (g.horizontal && h > g.rect.height) g.rect = new Rect(g.rect.x, g.rect.y, g.rect.width, h);
            return r;
        }
    }

    public static partial class GUI
    {
        private static Color s_Color = Color.white;

        public static GUISkin skin;
        public static Color backgroundColor = Color.white;
        public static Color contentColor = Color.white;
        public static int depth;

        public static Color color
        {
            get { return s_Color; }
            set { s_Color = value; }
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image, scaleMode, true, 0f);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            if (image == null)
            {
                Debug.LogError("Texture is null");
                return;
            }
            // scaleMode, alphaBlend and imageAspect are ignored here; Unity uses them to fit and
            // blend the texture in the rect.
            Drawn("Texture", position, image.name);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            // The style is ignored, so nothing in it changes what is recorded; Unity draws the
            // label with it.
            Drawn("Label", position, text);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // The style is ignored here too, as in Label above.
            return Button(position, text);
        }

        /// <summary>A text area shows the text and hands it back unchanged (no keyboard reaches it).</summary>
        public static string TextArea(Rect position, string text)
        {
            Drawn("TextArea", position, text);
            return text;
        }

        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            return TextArea(position, text);
        }
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
        Used = 12,
        Ignore = 11,
        mouseDown = 0,
        mouseUp = 1,
        repaint = 7,
        keyDown = 4
    }

    /// <summary>The GUI event of the OnGUI pass, read from this frame's input.</summary>
    public sealed class Event
    {
        private EventType m_Used = (EventType)(-1);

        public static Event current
        {
            // Each read builds a new Event, so Use() on one does not show on the next read of
            // current; Unity hands back the same event for the whole pass.
            get { return new Event(); }
        }

        public EventType type
        {
            get
            {
                if (m_Used != (EventType)(-1)) return m_Used;
                // Only mouse button 0 events and a Repaint fallback are produced here; Unity also
                // sends Layout, key, scroll and other buttons' events.
                if (Input.GetMouseButtonDown(0)) return EventType.MouseDown;
                if (Input.GetMouseButtonUp(0)) return EventType.MouseUp;
                if (Input.GetMouseButton(0)) return EventType.MouseDrag;
                return EventType.Repaint;
            }
            set { m_Used = value; }
        }

        public int button
        {
            // Always 0 in this stub; Unity reports the button that caused the event.
            get { return 0; }
        }

        /// <summary>The pointer in GUI coordinates (origin top-left).</summary>
        public Vector2 mousePosition
        {
            get
            {
                Vector3 p = Input.mousePosition;
                return new Vector2(p.x, Screen.height - p.y);
            }
        }

        public bool isMouse
        {
            get
            {
                EventType t = type;
                return t == EventType.MouseDown || t == EventType.MouseUp || t == EventType.MouseDrag;
            }
        }

        public void Use()
        {
            m_Used = EventType.Used;
        }
    }

    public partial class GUIElement : Behaviour
    {
        /// <summary>Whether the screen point falls on the element.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
        }

        public bool HitTest(Vector3 screenPosition, Camera camera)
        {
            // The camera argument is ignored here; Unity uses it to place the element in that
            // camera's viewport.
            return HitTest(screenPosition);
        }

        public virtual Rect GetScreenRect()
        {
            return new Rect(0f, 0f, 0f, 0f);
        }

        public Rect GetScreenRect(Camera camera)
        {
            return GetScreenRect();
        }
    }

    public sealed partial class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        public Material material;
        public int fontSize;
        public FontStyle fontStyle = FontStyle.Normal;
        public Vector2 pixelOffset;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public TextAlignment alignment = TextAlignment.Left;
        public float lineSpacing = 1f;
        public float tabSize = 4f;
        public bool richText = true;
        public Color color = Color.white;

        public override string DescribeForHost()
        {
            return "text \"" + text + "\"";
        }

        /// <summary>The text's rect at the element's viewport position plus its pixel offset, placed by its anchor.</summary>
        public override Rect GetScreenRect()
        {
            GUIStyle style = new GUIStyle();
            style.fontSize = fontSize;
            Vector2 size = style.CalcSize(new GUIContent(text));
            Vector3 p = transform.position;
            float x = p.x * Screen.width + pixelOffset.x;
            float y = p.y * Screen.height + pixelOffset.y;
            int a = (int)anchor;
            x -= size.x * (a % 3) * 0.5f;
            y -= size.y * (2 - a / 3) * 0.5f;
            return new Rect(x, y, size.x, size.y);
        }
    }

    public sealed partial class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public RectOffset border = new RectOffset();

        /// <summary>Unity's placement: the viewport position, the local scale as a share of the screen, plus the pixel inset.</summary>
        public override Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            Vector3 s = transform.localScale;
            float w = s.x * Screen.width + pixelInset.width;
            float h = s.y * Screen.height + pixelInset.height;
            float x = p.x * Screen.width - s.x * Screen.width * 0.5f + pixelInset.x;
            float y = p.y * Screen.height - s.y * Screen.height * 0.5f + pixelInset.y;
            return new Rect(x, y, w, h);
        }
    }

    public sealed partial class GUILayer : Behaviour
    {
        /// <summary>The nearest (highest z) live GUI element under the screen point, or null.</summary>
        public GUIElement HitTest(Vector3 screenPosition)
        {
            GUIElement best = null;
            foreach (GUIElement e in Object.FindObjectsOfType<GUIElement>())
            {
                if (e == null || !e.enabled || !e.gameObject.activeInHierarchy) continue;
                if (!e.HitTest(screenPosition)) continue;
                if (best == null || e.transform.position.z > best.transform.position.z) best = e;
            }
            return best;
        }
    }
}
