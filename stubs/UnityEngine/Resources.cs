// Stands in for UnityEngine.Resources: loads assets from the folder GameLogic/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Loads assets from the folder GameLogic/Resources. Text files come back as TextAsset; art and
    // prefabs that are not there come back as blank placeholders.
    public static class Resources
    {
        static readonly string[] ms_arrTextExt = { ".txt", ".bytes", ".xml", ".csv", ".json", "" };
        static readonly Dictionary<string, Object> ms_dicPlaceholders = new Dictionary<string, Object>();
        static string ms_sRoot;

        // the Resources folder: UNITY_RESOURCES_PATH, else found by walking up from the program
        // and the current directory to a folder holding GameLogic/Resources
        public static string RootFolder
        {
            get
            {
                if (ms_sRoot != null) return ms_sRoot;
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return ms_sRoot = env;
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "GameLogic", "Resources");
                        if (Directory.Exists(p)) return ms_sRoot = p;
                    }
                }
                return null;
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(Object) || typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
                // an untyped request for something else: a prefab the loader knows, else nothing
                return systemTypeInstance == typeof(Object) ? LoadPrefab(path, name, false) : null;
            }
            if (systemTypeInstance == typeof(GameObject)) return LoadPrefab(path, name, true);
            return Placeholder(path, name, systemTypeInstance);
        }

        // a prefab from its view file (see ViewFile), else, when bBlank, an empty one; a template outside the scene
        static GameObject LoadPrefab(string path, string name, bool bBlank)
        {
            Object o;
            string key = "GameObject:" + path.ToLowerInvariant();
            if (ms_dicPlaceholders.TryGetValue(key, out o) && o != null) return (GameObject)o;
            GameObject go = null;
            bool bOld = UnityHost.CreatingAssets;
            UnityHost.CreatingAssets = true;
            try
            {
                go = ViewFile.Load(path);
                if (go == null && bBlank) go = new GameObject(name);
            }
            finally
            {
                UnityHost.CreatingAssets = bOld;
            }
            if (go != null) ms_dicPlaceholders[key] = go;
            return go;
        }

        // every loaded object of the type: scene objects and their components, and assets loaded here
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> lst = new List<Object>();
            foreach (GameObject go in UnityHost.AllObjects)
            {
                if (type.IsInstanceOfType(go)) lst.Add(go);
                foreach (Component c in go.m_lstComponents)
                {
                    if (type.IsInstanceOfType(c)) lst.Add(c);
                }
            }
            foreach (Object o in ms_dicPlaceholders.Values)
            {
                if (o != null && type.IsInstanceOfType(o) && !lst.Contains(o)) lst.Add(o);
            }
            return lst.ToArray();
        }

        // blank art: a Texture2D for any texture request, else an instance of the type asked for
        static Object Placeholder(string path, string name, Type type)
        {
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) return null;
            Object o;
            string key = type.Name + ":" + path.ToLowerInvariant();
            if (ms_dicPlaceholders.TryGetValue(key, out o) && o != null) return o;
            o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            ms_dicPlaceholders[key] = o;
            return o;
        }

        // path without extension, matched case-insensitively as Unity does
        static string FindFile(string path)
        {
            string dir = RootFolder;
            if (dir == null) return null;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string next = Path.Combine(dir, parts[i]);
                if (!Directory.Exists(next))
                {
                    next = null;
                    foreach (string d in Directory.GetDirectories(dir))
                    {
                        if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                    }
                    if (next == null) return null;
                }
                dir = next;
            }
            string last = parts[parts.Length - 1];
            foreach (string ext in ms_arrTextExt)
            {
                string f = Path.Combine(dir, last + ext);
                if (File.Exists(f)) return f;
            }
            foreach (string f in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(f);
                foreach (string ext in ms_arrTextExt)
                {
                    if (string.Equals(fn, last + ext, StringComparison.OrdinalIgnoreCase)) return f;
                }
            }
            return null;
        }
    }
}
