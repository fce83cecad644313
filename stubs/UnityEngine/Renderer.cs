// Stand-in for the Unity engine (UnityEngine.Renderer, Material, Shader): no pixels; materials keep
// their properties (colours, floats, textures) so that what the game sets can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        internal bool m_SeenVisible;

        public override string DescribeForHost()
        {
            Material m = sharedMaterial;
            return (m_Enabled ? "" : "off, ") + (m == null ? "no material" : "material " + m.name + m.DescribeProperties());
        }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int lightmapIndex { get; set; } = -1;

        /// <summary>Enabled on an active object, with some camera to see it.</summary>
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy && Camera.AnyLive(); } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>This renderer's own copy of its material, made at first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[] { new Material((Shader)null) };
                else if (!m_Instanced && m_Materials[0] != null)
                {
                    Material copy = new Material(m_Materials[0]);
                    copy.name = m_Materials[0].name + " (Instance)";
                    m_Materials[0] = copy;
                }
                m_Instanced = true;
                return m_Materials[0];
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++)
                        if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        /// <summary>A unit box at the object's position, scaled by its world scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        internal override void EngineCloned(Component source, IDictionary<object, object> map)
        {
            m_Materials = (Material[])((Renderer)source).m_Materials.Clone();
            m_Instanced = false;
        }
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        // The properties the game has set, beyond those every material starts with.
        internal string DescribeProperties()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (KeyValuePair<string, object> p in m_Properties)
            {
                if (p.Key == "_MainTex" || p.Key == "_MainTex_ST" || (p.Key == "_Color" && p.Value is Color && (Color)p.Value == Color.white)) continue;
                sb.Append(", ").Append(p.Key).Append(' ').Append(p.Value is Object ? ((Object)p.Value).name : p.Value);
            }
            return sb.ToString();
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            m_Name = shader != null ? shader.name : "Default-Material";
            m_Properties["_Color"] = Color.white;
            m_Properties["_MainTex"] = null;
            m_Properties["_MainTex_ST"] = new Vector4(1f, 1f, 0f, 0f);
        }

        public Material(Material source)
        {
            shader = source.shader;
            m_Name = source.m_Name;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> p in source.m_Properties) m_Properties[p.Key] = p.Value;
        }

        /// <summary>
        /// The text is ignored, so the material gets no shader and the name "Default-Material".
        /// Unity's Material(string) builds a shader from that text.
        /// </summary>
        public Material(string contents) : this((Shader)null) { }

        internal override Object CloneAsset()
        {
            Material copy = new Material(this);
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }

        // Blank material for Resources placeholders.
        internal Material() : this((Shader)null) { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Vector2 mainTextureOffset
        {
            get { Vector4 st = GetVector("_MainTex_ST"); return new Vector2(st.z, st.w); }
            set { Vector4 st = GetVector("_MainTex_ST"); SetVector("_MainTex_ST", new Vector4(st.x, st.y, value.x, value.y)); }
        }

        public Vector2 mainTextureScale
        {
            get { Vector4 st = GetVector("_MainTex_ST"); return new Vector2(st.x, st.y); }
            set { Vector4 st = GetVector("_MainTex_ST"); SetVector("_MainTex_ST", new Vector4(value.x, value.y, st.z, st.w)); }
        }

        /// <summary>Whether the property has been given a value (or is one every material has).</summary>
        public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, new Color(0f, 0f, 0f, 0f)); }
        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_Properties[propertyName] = (float)value; }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public void SetVector(string propertyName, Vector4 vector) { m_Properties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
            m_Properties[propertyName + "_ST"] = new Vector4(st.x, st.y, offset.x, offset.y);
        }
        public Vector2 GetTextureOffset(string propertyName) { Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f)); return new Vector2(st.z, st.w); }
        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
            m_Properties[propertyName + "_ST"] = new Vector4(scale.x, scale.y, st.z, st.w);
        }
        public Vector2 GetTextureScale(string propertyName) { Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f)); return new Vector2(st.x, st.y); }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> p in mat.m_Properties) m_Properties[p.Key] = p.Value; }
    }

    public sealed partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader() { }

        /// <summary>The shader of that name (every name is known: there is no renderer to lack one).</summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out s) || s.m_Destroyed) s_Shaders[name] = s = new Shader { m_Name = name };
            return s;
        }

        /// <summary>
        /// This is always true here. In Unity, isSupported reports whether the shader can run on
        /// the current graphics hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; }
        public static int globalMaximumLOD { get; set; }
    }
}
