// Stand-in for the Unity engine: prefabs and scenes as plain text "views" (Unity keeps them in its own
// binary/YAML form). A view holds objects (indentation makes children), the components on each by type
// name and the inspector fields the code expects, e.g.
//
//   # comment
//   Popup
//     tag = UI
//     + PopupController
//       title = @Title:UILabel
//       okButton = @Buttons/Ok
//       icon = res:Textures/icon
//       speed = 2.5
//       offset = 0, 1, 0
//       names = [first, second]
//     Title
//       + UILabel
//         text = "Hello there"
//     Buttons
//       Ok
//         active = false
//         + BoxCollider
//
// Lines: "Name" starts an object (a child of the object above it with less indentation); "+ Type" adds a
// component to the object above it; "member = value" sets a field or property of the component above it,
// or of the object itself (active, tag, layer, isStatic). "a.b = value" reaches into a serializable field.
// Values: numbers, true/false, enum names (A|B for flags), "quoted text" or bare text, vectors/colours/rects
// as comma-separated numbers (a colour may be #RRGGBB[AA]), [x, y, …] for arrays and lists, null,
// @path (an object in the view, path from the view's top object; "@" alone is the top object itself; the
// component of the field's type on it, or of the type named after a colon: @path:Type), @/path (an object
// already in the scene), res:path (Resources.Load of that path as the field's type). A method of a component,
// @path:Type.Method, fills a field whose type is made from a component and a method name (an NGUI event list
// entry), e.g. onClick = [@Panel:PopupController.OnOk]; in a prefab it points into each copy, as in Unity.
//
// Art that the code loads by path with no type, or by folder (Resources.LoadAll), is a placeholder file
// "<path>.art" in the same Resources folders: its first line names its kind, then "member = value" lines (values
// as above) hold only what the code reads; pixels and sound stay blank. A clip may list its events (time in
// seconds, the function called on the object's scripts, an optional argument handed as string, float or int,
// whichever the function takes); a texture folder's file, at the folder's path, lists its frames:
//
//   AnimationClip                  AudioClip           Texture2D
//   length = 1.2                   length = 95         frames = [buy_01, buy_02, buy_03]
//   wrapMode = Loop
//   event = 0.6, shootStarts, 1
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static partial class Engine
    {
        sealed class ViewNode
        {
            public int indent;
            public GameObject go;
            public Component component;
        }

        /// <summary>Builds the objects of a view's text (asset: a prefab kept out of the scene; otherwise the
        /// objects come alive in the scene once all fields are set). Returns the top-level objects.</summary>
        public static List<GameObject> BuildView(string text, string viewName, bool asset)
        {
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> made = new List<GameObject>();
            List<KeyValuePair<ViewNode, string[]>> sets = new List<KeyValuePair<ViewNode, string[]>>();
            List<ViewNode> stack = new List<ViewNode>();
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string raw = lines[n].Replace("\t", "    ");
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int indent = raw.Length - raw.TrimStart().Length;
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                ViewNode above = stack.Count > 0 ? stack[stack.Count - 1] : null;
                string where = viewName + " line " + (n + 1) + ": ";
                if (line.StartsWith("+"))
                {
                    ViewNode owner = NearestObject(stack);
                    if (owner == null) { Debug.LogError(where + "a component outside any object"); continue; }
                    string typeName = line.Substring(1).Trim();
                    Type type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError(where + "no component type " + typeName); continue; }
                    Component c = owner.go.AddComponent(type);
                    stack.Add(new ViewNode { indent = indent, go = owner.go, component = c });
                }
                else if (line.Contains("="))
                {
                    if (above == null) { Debug.LogError(where + "a value outside any object"); continue; }
                    int eq = line.IndexOf('=');
                    sets.Add(new KeyValuePair<ViewNode, string[]>(above, new[] { line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim(), where }));
                }
                else
                {
                    ViewNode parent = NearestObject(stack);
                    GameObject go = new GameObject(line, asset);
                    made.Add(go);
                    if (parent != null)
                    {
                        go.m_Transform.m_Parent = parent.go.m_Transform;
                        parent.go.m_Transform.m_Children.Add(go.m_Transform);
                    }
                    else roots.Add(go);
                    stack.Add(new ViewNode { indent = indent, go = go });
                }
            }
            foreach (KeyValuePair<ViewNode, string[]> s in sets)
            {
                ViewNode node = s.Key;
                GameObject top = node.go.m_Transform.root.m_GameObject;
                Func<string, GameObject> resolve = path => ResolveViewPath(top, path);
                try
                {
                    if (node.component != null) SetMember(node.component, s.Value[0], s.Value[1], resolve);
                    else SetObjectMember(node.go, s.Value[0], s.Value[1]);
                }
                catch (Exception e)
                {
                    Debug.LogError(s.Value[2] + e.Message);
                }
            }
            foreach (GameObject go in made) go.m_Building = false;
            if (!asset) foreach (GameObject go in roots) RefreshLife(go);
            return roots;
        }

        static ViewNode NearestObject(List<ViewNode> stack)
        {
            for (int i = stack.Count - 1; i >= 0; i--) if (stack[i].component == null) return stack[i];
            return null;
        }

        static GameObject ResolveViewPath(GameObject top, string path)
        {
            if (path.StartsWith("/")) return FindGameObject(path.Substring(1), true);
            if (path.Length == 0 || path == ".") return top;
            Transform t = top.m_Transform.Find(path);
            if ((object)t == null && (path == top.m_Name || path.StartsWith(top.m_Name + "/")))
                t = path == top.m_Name ? top.m_Transform : top.m_Transform.Find(path.Substring(top.m_Name.Length + 1));
            return (object)t == null ? null : t.m_GameObject;
        }

        static void SetObjectMember(GameObject go, string name, string value)
        {
            switch (name)
            {
                case "active": go.SetActive((bool)ParseValue(value, typeof(bool), null)); break;
                case "tag": go.tag = (string)ParseValue(value, typeof(string), null); break;
                case "layer": go.layer = (int)ParseValue(value, typeof(int), null); break;
                case "isStatic": go.isStatic = (bool)ParseValue(value, typeof(bool), null); break;
                default: throw new ArgumentException("objects have active, tag, layer and isStatic, not " + name);
            }
        }

        /// <summary>Sets a field or property (or a dotted path into serializable fields) from view text.
        /// resolve finds the object named by an @path (null: objects in the scene).</summary>
        public static void SetMember(object target, string memberPath, string value, Func<string, GameObject> resolve)
        {
            if (resolve == null) resolve = path => FindGameObject(path.TrimStart('/'), true);
            if (target is GameObject) { SetObjectMember((GameObject)target, memberPath, value); return; }
            string[] parts = memberPath.Split('.');
            SetPath(target, parts, 0, value, resolve);
        }

        static object SetPath(object target, string[] parts, int i, string value, Func<string, GameObject> resolve)
        {
            Type type = target.GetType();
            MemberInfo m = FindMember(type, parts[i]);
            if (m == null) throw new ArgumentException(type.Name + " has no field or property " + parts[i]);
            FieldInfo f = m as FieldInfo;
            PropertyInfo p = m as PropertyInfo;
            Type mt = f != null ? f.FieldType : p.PropertyType;
            object v;
            if (i == parts.Length - 1) v = ParseValue(value, mt, resolve);
            else
            {
                object inner = f != null ? f.GetValue(target) : p.GetValue(target, null);
                if (inner == null) inner = Activator.CreateInstance(mt, true);
                v = SetPath(inner, parts, i + 1, value, resolve);
            }
            if (f != null) f.SetValue(target, v);
            else if (p.CanWrite) p.SetValue(target, v, null);
            else if (!(i < parts.Length - 1 && !mt.IsValueType)) throw new ArgumentException(type.Name + "." + parts[i] + " cannot be set");
            return target;
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (int pass = 0; pass < 2; pass++)
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    StringComparison cmp = pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                    foreach (FieldInfo f in t.GetFields(flags)) if (string.Equals(f.Name, name, cmp)) return f;
                    foreach (PropertyInfo p in t.GetProperties(flags))
                        if (string.Equals(p.Name, name, cmp) && p.GetIndexParameters().Length == 0) return p;
                }
            return null;
        }

        /// <summary>Turns view text into a value of the type (see the format at the top of this file).</summary>
        public static object ParseValue(string text, Type type, Func<string, GameObject> resolve)
        {
            string s = text.Trim();
            if (s == "null") return null;
            if (s.StartsWith("@"))
            {
                string path = s.Substring(1);
                string typeName = null;
                int colon = path.LastIndexOf(':');
                if (colon >= 0) { typeName = path.Substring(colon + 1).Trim(); path = path.Substring(0, colon); }
                GameObject go = (resolve ?? (x => FindGameObject(x.TrimStart('/'), true)))(path.Trim());
                if (go == null) throw new ArgumentException("no object at @" + path);
                int dot = typeName == null ? -1 : typeName.LastIndexOf('.');
                if (dot > 0 && type != typeof(object) && !typeof(Object).IsAssignableFrom(type))
                {
                    Component target = go.GetComponent(typeName.Substring(0, dot));
                    if (target == null) throw new ArgumentException("no " + typeName.Substring(0, dot) + " on @" + path);
                    ConstructorInfo make = type.GetConstructor(new[] { target.GetType(), typeof(string) });
                    if (make == null) throw new ArgumentException("a " + type.Name + " is not made from a component and a method");
                    return make.Invoke(new object[] { target, typeName.Substring(dot + 1) });
                }
                if (typeName != null)
                {
                    Component c = go.GetComponent(typeName);
                    if (c == null) throw new ArgumentException("no " + typeName + " on @" + path);
                    return c;
                }
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return go;
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Component c = go.GetComponent(type);
                    if (c == null) throw new ArgumentException("no " + type.Name + " on @" + path);
                    return c;
                }
                throw new ArgumentException("@" + path + " given for a " + type.Name);
            }
            if (s.StartsWith("res:")) return Resources.Load(s.Substring(4).Trim(), type == typeof(object) ? typeof(Object) : type);
            if (type == typeof(string)) return Unquote(s);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = s.StartsWith("[") && s.EndsWith("]") ? s.Substring(1, s.Length - 2) : s;
                List<string> items = SplitTop(inner);
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (string item in items) list.Add(ParseValue(item, elem, resolve));
                if (!type.IsArray) return list;
                Array a = Array.CreateInstance(elem, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsEnum)
            {
                return Enum.Parse(type, s.Replace('|', ','), true);
            }
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(s.TrimEnd('f', 'F'), type, CultureInfo.InvariantCulture);
            if (type == typeof(Color) && s.StartsWith("#"))
            {
                string hex = s.Substring(1);
                Func<int, float> ch = k => k * 2 + 2 <= hex.Length ? Convert.ToInt32(hex.Substring(k * 2, 2), 16) / 255f : 1f;
                return new Color(ch(0), ch(1), ch(2), ch(3));
            }
            float[] nums = null;
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion)
                || type == typeof(Color) || type == typeof(Color32) || type == typeof(Rect) || type == typeof(Bounds))
            {
                List<string> parts = SplitTop(s.Trim('(', ')'));
                nums = new float[parts.Count];
                for (int k = 0; k < parts.Count; k++) nums[k] = float.Parse(parts[k].TrimEnd('f', 'F'), CultureInfo.InvariantCulture);
                Func<int, float, float> at = (k, d) => k < nums.Length ? nums[k] : d;
                if (type == typeof(Vector2)) return new Vector2(at(0, 0f), at(1, 0f));
                if (type == typeof(Vector3)) return new Vector3(at(0, 0f), at(1, 0f), at(2, 0f));
                if (type == typeof(Vector4)) return new Vector4(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 0f));
                if (type == typeof(Quaternion)) return nums.Length == 4 ? new Quaternion(nums[0], nums[1], nums[2], nums[3]) : Quaternion.Euler(at(0, 0f), at(1, 0f), at(2, 0f));
                if (type == typeof(Color)) return new Color(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 1f));
                if (type == typeof(Color32)) return new Color32((byte)at(0, 0f), (byte)at(1, 0f), (byte)at(2, 0f), (byte)at(3, 255f));
                if (type == typeof(Rect)) return new Rect(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 0f));
                return new Bounds(new Vector3(at(0, 0f), at(1, 0f), at(2, 0f)), new Vector3(at(3, 0f), at(4, 0f), at(5, 0f)));
            }
            if (type == typeof(object)) return Unquote(s);
            MethodInfo parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (parse != null) return parse.Invoke(null, new object[] { Unquote(s) });
            throw new ArgumentException("cannot read \"" + s + "\" as " + type.Name);
        }

        static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length - 1)
                {
                    char e = s[++i];
                    sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        // Splits at commas that are not inside brackets, parentheses or quotes.
        static List<string> SplitTop(string s)
        {
            List<string> items = new List<string>();
            if (s.Trim().Length == 0) return items;
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"' && (i == 0 || s[i - 1] != '\\')) quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
                else if (c == ',' && depth == 0) { items.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            items.Add(s.Substring(start).Trim());
            return items;
        }
    }
}
