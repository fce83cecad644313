// Stand-in for the Unity engine (4.x API): textures. A texture holds real pixels in memory
// (GetPixel/SetPixel work); art that has no image file here is a blank white placeholder.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public partial class Texture : Object
    {
        private static int s_NextNativeId = 1;
        private readonly int m_NativeId = s_NextNativeId++;

        internal int m_Width = 1;
        internal int m_Height = 1;

        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        /// <summary>The graphics API's handle; here a number unique to the texture.</summary>
        public int GetNativeTextureID()
        {
            return m_NativeId;
        }
    }

    public sealed partial class Texture2D : Texture
    {
        private Color[] m_Pixels;

        /// <summary>A blank 1x1 placeholder (art loaded by path with no image behind it).</summary>
        public Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }

        private void Allocate(int w, int h)
        {
            m_Width = Math.Max(w, 1);
            m_Height = Math.Max(h, 1);
            m_Pixels = new Color[m_Width * m_Height];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
        }

        private int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                x = Mathf.Clamp(x, 0, m_Width - 1);
                y = Mathf.Clamp(y, 0, m_Height - 1);
            }
            else
            {
                x = ((x % m_Width) + m_Width) % m_Width;
                y = ((y % m_Height) + m_Height) % m_Height;
            }
            return y * m_Width + x;
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.m_Pixels = (Color[])m_Pixels.Clone();
            return copy;
        }

        public Color GetPixel(int x, int y)
        {
            return m_Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = Stored(color);
        }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        /// <summary>
        /// Apply does nothing here, unlike Unity, where it uploads SetPixel changes to the graphics
        /// card; here SetPixel already writes the one array that GetPixel reads.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// makeNoLongerReadable is ignored, so GetPixel and SetPixel still work afterwards, while
        /// Unity frees the readable copy and pixel reads then fail.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        /// <summary>Formats without alpha read back as opaque; 8-bit formats keep 8 bits a channel.</summary>
        private Color Stored(Color c)
        {
            // Every format is rounded to 8 bits a channel, including ARGB4444, RGBA4444 and
            // RGB565, which Unity stores with fewer bits. DXT1 and DXT5 also accept writes here,
            // though Unity refuses pixel writes to compressed formats.
            if (format == TextureFormat.RGB24 || format == TextureFormat.RGB565 || format == TextureFormat.DXT1) c.a = 1f;
            return new Color(Q(c.r), Q(c.g), Q(c.b), Q(c.a));
        }

        private static float Q(float v)
        {
            return Mathf.Round(Mathf.Clamp01(v) * 255f) / 255f;
        }
    }

    public sealed partial class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }
    }
}
