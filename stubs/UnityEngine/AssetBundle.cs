// Stand-in for the Unity engine (4.x API): AssetBundle. A bundle downloaded here holds its main
// asset as a view (the text format, see Views.cs); bytes that are
// no view give a bundle with no main asset.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed partial class AssetBundle : Object
    {
        private byte[] m_Bytes;
        private Object m_MainAsset;
        private bool m_MainLoaded;
        private bool m_Unloaded;

        internal static AssetBundle FromBytes(string url, byte[] bytes)
        {
            AssetBundle b = new AssetBundle();
            b.name = url;
            b.m_Bytes = bytes;
            return b;
        }

        public Object mainAsset
        {
            get
            {
                if (m_Unloaded) return null;
                if (!m_MainLoaded)
                {
                    m_MainLoaded = true;
                    m_MainAsset = ViewFromBytes(m_Bytes, name);
                }
                return m_MainAsset;
            }
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        /// <summary>The main asset when it has the name asked for (the bundle holds one view).</summary>
        public Object Load(string name, Type type)
        {
            Object main = mainAsset;
            if (main == null || !type.IsInstanceOfType(main)) return null;
            return string.Equals(main.name, name, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(name) ? main : null;
        }

        public bool Contains(string name)
        {
            return Load(name) != null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_MainAsset != null) Object.Destroy(m_MainAsset);
            m_MainAsset = null;
            m_Unloaded = true;
        }

        /// <summary>The top object of the view the bytes hold, kept as an asset (a prefab); null when they hold none.</summary>
        private static Object ViewFromBytes(byte[] bytes, string url)
        {
            if (bytes == null || bytes.Length == 0) return null;
            string text = Encoding.UTF8.GetString(bytes);
            if (text.IndexOf('\0') >= 0) return null;
            string viewName = url;
            int q = viewName.IndexOfAny(new[] { '?', '#' });
            if (q >= 0) viewName = viewName.Substring(0, q);
            viewName = System.IO.Path.GetFileNameWithoutExtension(viewName);
            try
            {
                List<GameObject> roots = Engine.BuildView(text, viewName, true);
                return roots.Count > 0 ? roots[0] : null;
            }
            catch (Exception ex)
            {
                Debug.LogError("AssetBundle " + url + " holds no view: " + ex.Message);
                return null;
            }
        }
    }
}
