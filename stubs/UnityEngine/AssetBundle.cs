// Stands in for UnityEngine.AssetBundle: a downloaded bundle file (plain: one text asset).
using System;
using System.IO;

namespace UnityEngine
{
    // A downloaded bundle file. Here a bundle file is plain: it holds one text asset, its whole contents,
    // named after the file. A missing file gives null, as in Unity.
    public class AssetBundle : Object
    {
        TextAsset m_asset;

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Couldn't open file " + path);
                return null;
            }
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileNameWithoutExtension(path);
            b.m_asset = new TextAsset(b.name, File.ReadAllBytes(path));
            return b;
        }

        public Object mainAsset { get { return m_asset; } }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            return m_asset != null && type.IsInstanceOfType(m_asset) ? m_asset : null;
        }

        public Object[] LoadAll() { return LoadAll(typeof(Object)); }

        public Object[] LoadAll(Type type)
        {
            return m_asset != null && type.IsInstanceOfType(m_asset) ? new Object[] { m_asset } : new Object[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_asset != null) m_asset.m_bDestroyed = true;
            m_asset = null;
        }
    }
}
