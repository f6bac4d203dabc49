// Stands in for Unity's serialized prefabs: builds a prefab template from a text view beside the data
// (GameLogic/Resources/<prefab path>.view.txt). Not a Unity type.
//
// Format, one statement a line ('#' starts a comment; paths are relative to the root, "." is the root):
//   object <path> [inactive]           an object (missing parents are made active)
//   add <path> <Type> [disabled]       a component, by type name (game scripts, NGUI widgets, ...)
//   set <path> <Type>.<member> <value> a field or property of the first <Type> on <path>
//                                      (GameObject.<member>: of the object itself, e.g. GameObject.layer 26)
// Values: @<path> is a reference (to the object, or to its component of the member's type),
// @<path>:<Type> a component; else text converted to the type. An array or List<T> member takes a
// comma-separated list (@a,@b:UILabel,3), each element converted as a single value of the element type;
// a Vector3 takes (x,y,z).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class ViewFile
    {
        public const string Extension = ".view.txt";

        // An NGUI event delegate set in the inspector (a button's On Click): calls <method> on
        // <target> (a component or an object), with <arg> converted to the parameter when it takes one.
        public class OnClickCall : MonoBehaviour
        {
            public Object target;
            public string method;
            public string arg;

            void OnClick()
            {
                MethodInfo mi = null;
                foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1)) { mi = m; break; }
                }
                if (mi == null) throw new MissingMethodException(target.GetType().Name, method);
                mi.Invoke(target, arg == null ? null : new object[] { Convert(arg, mi.GetParameters()[0].ParameterType, null) });
            }
        }

        // the template built from <path>.view.txt under the Resources folder, or null
        public static GameObject Load(string path)
        {
            string root = Resources.RootFolder;
            if (root == null) return null;
            string file = Path.Combine(root, path + Extension);
            if (!File.Exists(file)) return null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            return Build(name, File.ReadAllLines(file), file);
        }

        public static GameObject Build(string rootName, string[] lines, string source)
        {
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            GameObject root = new GameObject(rootName, true);
            objects["."] = root;
            List<string[]> sets = new List<string[]>();
            List<int> setLines = new List<int>();
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] w = line.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (w[0])
                    {
                        case "object":
                            Node(objects, w[1]).m_bActiveSelf = !(w.Length > 2 && w[2] == "inactive");
                            break;
                        case "add":
                            Component c = Node(objects, w[1]).AddComponent(FindType(w[2]));
                            if (w.Length > 3 && w[3] == "disabled" && c is Behaviour) ((Behaviour)c).enabled = false;
                            break;
                        case "set":
                            sets.Add(w);
                            setLines.Add(i);
                            break;
                        default:
                            throw new FormatException("unknown statement " + w[0]);
                    }
                }
                catch (Exception ex)
                {
                    throw new FormatException(source + ":" + (i + 1) + ": " + ex.Message, ex);
                }
            }
            // references are set once every object and component exists
            for (int k = 0; k < sets.Count; k++)
            {
                string[] w = sets[k];
                try
                {
                    GameObject go = Node(objects, w[1], false);
                    int dot = w[2].LastIndexOf('.');
                    object target = go;
                    if (w[2].Substring(0, dot) != "GameObject")
                    {
                        Type type = FindType(w[2].Substring(0, dot));
                        target = go.GetComponent(type);
                        if (target == null) throw new FormatException(w[1] + " has no " + type.Name);
                    }
                    SetMember(target, w[2].Substring(dot + 1), w.Length > 3 ? w[3] : "", objects);
                }
                catch (Exception ex)
                {
                    throw new FormatException(source + ":" + (setLines[k] + 1) + ": " + ex.Message, ex);
                }
            }
            return root;
        }

        static GameObject Node(Dictionary<string, GameObject> objects, string path, bool create = true)
        {
            path = path.Trim('/');
            if (path.Length == 0) path = ".";
            GameObject go;
            if (objects.TryGetValue(path, out go)) return go;
            if (!create) throw new FormatException("no object " + path);
            int slash = path.LastIndexOf('/');
            GameObject parent = Node(objects, slash < 0 ? "." : path.Substring(0, slash));
            go = new GameObject(path.Substring(slash + 1), true);
            go.transform.m_parent = parent.transform;
            parent.transform.m_lstChildren.Add(go.transform);
            objects[path] = go;
            return go;
        }

        static readonly Dictionary<string, Type> ms_dicTypes = new Dictionary<string, Type>();

        // by full name, else by simple name, over the loaded assemblies
        public static Type FindType(string name)
        {
            Type found;
            if (ms_dicTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.FullName == name) { found = t; break; }
                    if (t.Name == name && found == null) found = t;
                }
                if (found != null && found.FullName == name) break;
            }
            if (found == null) throw new FormatException("no component type " + name);
            return ms_dicTypes[name] = found;
        }

        static void SetMember(object target, string member, string text, Dictionary<string, GameObject> objects)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Convert(text, f.FieldType, objects));
                    return;
                }
                PropertyInfo p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(text, p.PropertyType, objects));
                    return;
                }
            }
            throw new FormatException(target.GetType().Name + " has no member " + member);
        }

        static object Convert(string text, Type type, Dictionary<string, GameObject> objects)
        {
            bool bList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (type.IsArray || bList)
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
                Array arr = Array.CreateInstance(elem, parts.Length);
                for (int i = 0; i < parts.Length; i++) arr.SetValue(Convert(parts[i].Trim(), elem, objects), i);
                return type.IsArray ? arr : Activator.CreateInstance(type, new object[] { arr });
            }
            if (text.StartsWith("@"))
            {
                string path = text.Substring(1);
                string comp = null;
                int colon = path.IndexOf(':');
                if (colon >= 0)
                {
                    comp = path.Substring(colon + 1);
                    path = path.Substring(0, colon);
                }
                GameObject go = Node(objects, path, false);
                if (comp != null) return go.GetComponent(FindType(comp));
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                Component c = go.GetComponent(type);
                if (c == null) throw new FormatException(path + " has no " + type.Name);
                return c;
            }
            if (type == typeof(string)) return text;
            if (type == typeof(Vector3))
            {
                string[] v = text.Trim('(', ')').Split(',');
                return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture), float.Parse(v[2], CultureInfo.InvariantCulture));
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
