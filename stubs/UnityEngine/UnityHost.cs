// Host entry of the Unity stand-in (not a Unity type): the scene and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Holds the live objects, sends MonoBehaviour messages by name, runs Invokes, coroutines, destroys and
    // level loads, and lets the host press GUI buttons and script touches and a held key.
    public static class UnityHost
    {
        sealed class Invocation
        {
            public MonoBehaviour m_mb;
            public string m_sMethod;
            public float m_fDue;
            public float m_fRate;
            public int m_iFrame;    // the frame it was made in: it runs in a later one, as Unity runs it
        }

        static readonly List<GameObject> ms_lstObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> ms_lstBehaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> ms_lstInvokes = new List<Invocation>();
        static readonly List<Coroutine> ms_lstCoroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> ms_lstDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> ms_dicMethods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<string> ms_lstPresses = new List<string>();
        static readonly List<KeyValuePair<string, string>> ms_lstTyped = new List<KeyValuePair<string, string>>();
        static readonly List<KeyValuePair<string, string>> ms_lstGui = new List<KeyValuePair<string, string>>();
        static string ms_sPendingLevel;
        static readonly List<Action> ms_lstPosted = new List<Action>();

        // while true, new GameObjects are templates (prefab assets): outside the scene, no messages
        public static bool CreatingAssets;

        // scene names in the order first loaded, for the index OnLevelWasLoaded gets
        static readonly List<string> ms_lstLevelNames = new List<string>();

        // what OnGUI drew in the last frame: (kind, caption/text), kind = Button, Label, TextField, TextArea, Window
        public static IList<KeyValuePair<string, string>> GuiDrawn { get { return ms_lstGui.AsReadOnly(); } }

        // the sounds that started (AudioSource.Play, PlayOneShot) since the host last took them: clip names
        internal static readonly List<string> ms_lstSounds = new List<string>();

        public static string[] TakeSounds()
        {
            string[] arr = ms_lstSounds.ToArray();
            ms_lstSounds.Clear();
            return arr;
        }

        // Debug.Log output also goes to the console when true
        public static bool LogToConsole = true;

        static GameObject[] RootObjects
        {
            get { return ms_lstObjects.FindAll(go => go.transform.parent == null).ToArray(); }
        }

        public static GameObject[] AllObjects { get { return ms_lstObjects.ToArray(); } }

        // queue a press: the next GUI.Button / GUILayout.Button drawn with this caption returns true
        public static void PressButton(string caption) { ms_lstPresses.Add(caption); }

        // the OnGUI text field that shows sShown takes sText when it is next drawn (as if typed over its text)
        public static void TypeGui(string sShown, string sText) { ms_lstTyped.Add(new KeyValuePair<string, string>(sShown, sText)); }

        // ---- input (see Input) ----

        const float ms_fFingerStep = 20f;   // pixels a finger moves in one frame

        // true while a scripted tap, drag or pinch has frames to come, or a key is held
        public static bool InputBusy { get { return Input.Busy; } }

        // a tap on the object where the main camera shows it: the finger goes down in the next frame and up in
        // the one after; in both, a ray hits the object's collider. Returns false when it has none (the ray misses).
        public static bool Tap(GameObject go)
        {
            Collider col = go.GetComponent<Collider>();
            Camera cam = Camera.main;
            Vector2 p = cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : ScreenCenter;
            Input.AddFrame(col, new Touch { position = p, phase = TouchPhase.Began });
            Input.AddFrame(col, new Touch { position = p, phase = TouchPhase.Ended });
            return col != null;
        }

        // one finger from the middle of the screen moved by delta pixels, ms_fFingerStep a frame, then lifted
        public static void Drag(Vector2 delta)
        {
            Vector2 p0 = ScreenCenter;
            int n = Mathf.Max(1, Mathf.CeilToInt(delta.magnitude / ms_fFingerStep));
            Input.AddFrame(null, new Touch { position = p0, phase = TouchPhase.Began });
            for (int k = 1; k <= n; k++) Input.AddFrame(null, new Touch { position = p0 + delta * ((float)k / n), phase = TouchPhase.Moved });
            Input.AddFrame(null, new Touch { position = p0 + delta, phase = TouchPhase.Ended });
        }

        // two fingers, side by side: the first goes down and rests a frame, the second joins, then their distance
        // changes by delta pixels (> 0 apart, < 0 together), ms_fFingerStep a frame, and both lift
        public static void Pinch(float delta)
        {
            Vector2 c = ScreenCenter;
            float d0 = Mathf.Max(200f, 100f - delta);
            Vector2 half = new Vector2(d0 / 2f, 0f);
            Input.AddFrame(null, new Touch { position = c - half, phase = TouchPhase.Began });
            Input.AddFrame(null, new Touch { position = c - half, phase = TouchPhase.Stationary });
            Input.AddFrame(null, new Touch { position = c - half, phase = TouchPhase.Stationary }, new Touch { position = c + half, phase = TouchPhase.Began });
            int n = Mathf.Max(1, Mathf.CeilToInt(Mathf.Abs(delta) / ms_fFingerStep));
            for (int k = 1; k <= n; k++)
            {
                half = new Vector2((d0 + delta * k / n) / 2f, 0f);
                Input.AddFrame(null, new Touch { position = c - half, phase = TouchPhase.Moved }, new Touch { position = c + half, phase = TouchPhase.Moved });
            }
            Input.AddFrame(null, new Touch { position = c - half, phase = TouchPhase.Ended }, new Touch { position = c + half, phase = TouchPhase.Ended });
        }

        // a key held down from the next frame for that many seconds of game time (Input.anyKey)
        public static void HoldKey(float seconds) { Input.HoldKey(seconds); }

        static Vector2 ScreenCenter { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

        // one frame
        public static void Step(float deltaSeconds)
        {
            Time.BeginFrame(deltaSeconds);
            Input.BeginFrame();
            Action[] posted = ms_lstPosted.ToArray();
            ms_lstPosted.Clear();
            foreach (Action a in posted)
            {
                try
                {
                    a();
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                }
            }
            // Runs as many fixed steps as the elapsed time holds, with no upper bound. Unity caps
            // a frame's catch-up through Time.maximumDeltaTime, so a long deltaSeconds here gives
            // more FixedUpdate calls than Unity would.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.m_fFixedTime += Time.fixedDeltaTime;
                Time.m_bInFixedStep = true;
                SendToAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.m_bInFixedStep = false;
            }
            foreach (MonoBehaviour mb in ms_lstBehaviours.ToArray()) StartIfDue(mb);
            SendToAll("Update");
            RunInvokes();
            RunCoroutines();
            SendToAll("LateUpdate");
            ms_lstGui.Clear();
            // OnGUI is sent once a frame here. Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            SendToAll("OnGUI");
            RunDestroys();
            if (ms_sPendingLevel != null) DoLoadLevel();
        }

        // clears the scene (for tests): destroys every object and resets time, queues and level
        public static void Reset()
        {
            foreach (GameObject go in RootObjects) DestroyNow(go);
            ms_lstObjects.Clear();
            ms_lstBehaviours.Clear();
            ms_lstInvokes.Clear();
            ms_lstCoroutines.Clear();
            ms_lstDestroy.Clear();
            ms_lstPresses.Clear();
            ms_lstTyped.Clear();
            ms_lstGui.Clear();
            ms_lstSounds.Clear();
            ms_lstPosted.Clear();
            ms_sPendingLevel = null;
            ms_lstLevelNames.Clear();
            Application.m_sLoadedLevelName = "";
            Application.m_logCallback = null;
            Time.Reset();
            Input.Reset();
        }

        // ---- scene bookkeeping ----

        internal static List<GameObject> SceneObjects() { return new List<GameObject>(ms_lstObjects); }

        internal static void Register(GameObject go)
        {
            go.m_bAsset = false;
            go.m_bInScene = true;
            ms_lstObjects.Add(go);
            foreach (Component c in go.m_lstComponents)
            {
                if (c is MonoBehaviour) ms_lstBehaviours.Add((MonoBehaviour)c);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.m_bInScene) return;
            ms_lstBehaviours.Add(mb);
            Refresh(mb);
        }

        internal static void OnParentChanged(GameObject go) { RefreshTree(go); }

        internal static void RefreshTree(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.m_lstComponents.ToArray())
                {
                    if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
                }
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> lst = new List<GameObject>();
            AddSubtree(go, lst);
            return lst;
        }

        static void AddSubtree(GameObject go, List<GameObject> lst)
        {
            lst.Add(go);
            foreach (Transform t in go.transform.m_lstChildren) AddSubtree(t.gameObject, lst);
        }

        // Awake on first activation, OnEnable/OnDisable as the active+enabled state changes
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (go == null || mb.m_bDestroyed || !go.m_bInScene) return;
            if (go.activeInHierarchy && !mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                CallMessage(mb, "Awake", null);
            }
            bool bWant = !mb.m_bDestroyed && mb.m_bAwoken && mb.m_bEnabled && go.activeInHierarchy;
            if (bWant && !mb.m_bOnEnabled)
            {
                mb.m_bOnEnabled = true;
                CallMessage(mb, "OnEnable", null);
            }
            else if (!bWant && mb.m_bOnEnabled)
            {
                mb.m_bOnEnabled = false;
                CallMessage(mb, "OnDisable", null);
            }
            if (!go.activeInHierarchy) StopCoroutines(mb, null, null);
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_bDestroyed && mb.m_bAwoken && mb.m_bEnabled && mb.m_gameObject != null && mb.m_gameObject.activeInHierarchy;
        }

        static void StartIfDue(MonoBehaviour mb)
        {
            if (mb.m_bStarted || !IsLive(mb)) return;
            mb.m_bStarted = true;
            IEnumerator e = CallMessage(mb, "Start", null) as IEnumerator;
            if (e != null) StartCoroutine(mb, e, "Start");
        }

        static void SendToAll(string sMessage)
        {
            foreach (MonoBehaviour mb in ms_lstBehaviours.ToArray())
            {
                if (!IsLive(mb) || FindMethod(mb.GetType(), sMessage, 0) == null) continue;
                StartIfDue(mb);
                if (IsLive(mb)) CallMessage(mb, sMessage, null);
            }
        }

        // ---- messages by name ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            MethodInfo mi;
            if (ms_dicMethods.TryGetValue((type, name, argCount), out mi)) return mi;
            for (Type t = type; t != null && mi == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                    {
                        mi = m;
                        break;
                    }
                }
            }
            ms_dicMethods[(type, name, argCount)] = mi;
            return mi;
        }

        // calls a method by name as Unity's messages do (any access, any class of the hierarchy);
        // takes the one-argument form when a value is given or no argument-less form exists
        internal static object CallMessage(Component target, string name, object value)
        {
            Type t = target.GetType();
            MethodInfo mi = value != null ? FindMethod(t, name, 1) ?? FindMethod(t, name, 0) : FindMethod(t, name, 0) ?? FindMethod(t, name, 1);
            if (mi == null) return null;
            object[] args = mi.GetParameters().Length == 1 ? new object[] { value } : null;
            // an integer for an enum parameter goes in as that enum's value, as Unity's player passes it
            if (args != null && mi.GetParameters()[0].ParameterType.IsEnum && value is int) args[0] = Enum.ToObject(mi.GetParameters()[0].ParameterType, value);
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ReportException(ex.InnerException ?? ex);
                return null;
            }
            catch (ArgumentException ex)
            {
                ReportException(ex);
                return null;
            }
        }

        // an exception thrown by game code inside a message, Invoke or coroutine is logged, as Unity does
        internal static void ReportException(Exception ex)
        {
            Debug.LogException(ex);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            ms_lstInvokes.Add(new Invocation { m_mb = mb, m_sMethod = name, m_fDue = Time.time + time, m_fRate = rate, m_iFrame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            ms_lstInvokes.RemoveAll(i => i.m_mb == mb && (name == null || i.m_sMethod == name));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return ms_lstInvokes.Exists(i => i.m_mb == mb && (name == null || i.m_sMethod == name));
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in ms_lstInvokes.ToArray())
            {
                if (!ms_lstInvokes.Contains(inv)) continue;
                if (inv.m_mb.m_bDestroyed)
                {
                    ms_lstInvokes.Remove(inv);
                    continue;
                }
                if (Time.time < inv.m_fDue || Time.frameCount == inv.m_iFrame) continue;
                if (inv.m_fRate < 0f) ms_lstInvokes.Remove(inv);
                else inv.m_fDue += inv.m_fRate;
                if (FindMethod(inv.m_mb.GetType(), inv.m_sMethod, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + inv.m_mb.GetType().Name + "." + inv.m_sMethod + " couldn't be called.");
                    continue;
                }
                CallMessage(inv.m_mb, inv.m_sMethod, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (mb.gameObject == null || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine, name);
            ms_lstCoroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name, IEnumerator routine)
        {
            foreach (Coroutine c in ms_lstCoroutines)
            {
                if (c.m_owner == mb && (name == null || c.m_sName == name) && (routine == null || c.m_root == routine)) c.m_bDone = true;
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_bDone)
            {
                IEnumerator top = c.m_stack.Peek();
                bool bMore;
                try
                {
                    bMore = top.MoveNext();
                }
                catch (Exception ex)
                {
                    c.m_bDone = true;
                    ReportException(ex);
                    return;
                }
                if (!bMore)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) c.m_bDone = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    c.m_stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is Coroutine && ((Coroutine)y).m_bDone) continue;
                c.m_wait = y;
                c.m_iWaitFrame = Time.frameCount;
                if (y is WaitForSeconds) c.m_fWaitUntil = Time.time + ((WaitForSeconds)y).m_fSeconds;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in ms_lstCoroutines.ToArray())
            {
                if (c.m_bDone || c.m_owner.m_bDestroyed)
                {
                    c.m_bDone = true;
                    ms_lstCoroutines.Remove(c);
                    continue;
                }
                bool bReady;
                // Only a Coroutine or a WaitForSeconds is waited on by its kind. Every other
                // yielded value, null included, resumes on the next frame at this point after
                // Update. Unity resumes WaitForFixedUpdate after the physics step and
                // WaitForEndOfFrame after rendering.
                if (c.m_wait is Coroutine) bReady = ((Coroutine)c.m_wait).m_bDone;
                else if (c.m_wait is WaitForSeconds) bReady = Time.time >= c.m_fWaitUntil;
                else bReady = Time.frameCount > c.m_iWaitFrame;
                if (bReady) Advance(c);
                if (c.m_bDone) ms_lstCoroutines.Remove(c);
            }
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj == null) return;
            ms_lstDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            for (int i = 0; i < ms_lstDestroy.Count; i++)
            {
                KeyValuePair<Object, float> kv = ms_lstDestroy[i];
                if (kv.Value > Time.time && kv.Key != null) continue;
                ms_lstDestroy.RemoveAt(i--);
                DestroyNow(kv.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_lstComponents.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_bOnEnabled)
                        {
                            mb.m_bOnEnabled = false;
                            CallMessage(mb, "OnDisable", null);
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_lstComponents.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_bAwoken) CallMessage(mb, "OnDestroy", null);
                    }
                }
                Transform p = go.transform.m_parent;
                if (p != null) p.m_lstChildren.Remove(go.transform);
                go.transform.m_parent = null;
                foreach (GameObject g in tree)
                {
                    g.m_bDestroyed = true;
                    ms_lstObjects.Remove(g);
                    foreach (Component c in g.m_lstComponents)
                    {
                        c.m_bDestroyed = true;
                        if (c is MonoBehaviour) ms_lstBehaviours.Remove((MonoBehaviour)c);
                    }
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_bOnEnabled)
                {
                    mb.m_bOnEnabled = false;
                    CallMessage(mb, "OnDisable", null);
                }
                if (mb != null && mb.m_bAwoken) CallMessage(mb, "OnDestroy", null);
                if (comp.m_gameObject != null) comp.m_gameObject.m_lstComponents.Remove(comp);
                comp.m_bDestroyed = true;
                if (mb != null) ms_lstBehaviours.Remove(mb);
                return;
            }
            obj.m_bDestroyed = true;
        }

        // ---- level loading ----

        internal static void RequestLoadLevel(string name) { ms_sPendingLevel = name; }

        static void DoLoadLevel()
        {
            string name = ms_sPendingLevel;
            ms_sPendingLevel = null;
            foreach (GameObject go in RootObjects)
            {
                if (!go.m_bKeepOnLoad) DestroyNow(go);
            }
            // The index is the order in which level names were first loaded. Unity passes the
            // scene's build index, so the numbers agree only when levels first load in build
            // order.
            int index = ms_lstLevelNames.IndexOf(name);
            if (index < 0)
            {
                ms_lstLevelNames.Add(name);
                index = ms_lstLevelNames.Count - 1;
            }
            Application.m_sLoadedLevelName = name;
            foreach (MonoBehaviour mb in ms_lstBehaviours.ToArray())
            {
                if (IsLive(mb)) CallMessage(mb, "OnLevelWasLoaded", index);
            }
        }

        // runs an action at the start of the next frame (messages from outside the game)
        internal static void Post(Action action) { ms_lstPosted.Add(action); }

        // ---- GUI ----

        internal static void GuiDraw(string kind, string text) { ms_lstGui.Add(new KeyValuePair<string, string>(kind, text)); }

        internal static bool GuiTakePress(string caption)
        {
            // the n-th button of a caption drawn in a frame takes a press "<caption>#n" (the first also "<caption>")
            int n = ms_lstGui.FindAll(kv => kv.Key == "Button" && kv.Value == caption).Count;
            int i = ms_lstPresses.IndexOf(caption + "#" + n);
            if (i < 0 && n == 1) i = ms_lstPresses.IndexOf(caption);
            if (i < 0) return false;
            ms_lstPresses.RemoveAt(i);
            return true;
        }

        internal static string GuiTakeText(string shown)
        {
            int i = ms_lstTyped.FindIndex(kv => kv.Key == shown);
            if (i < 0) return null;
            string text = ms_lstTyped[i].Value;
            ms_lstTyped.RemoveAt(i);
            return text;
        }

        // ---- Instantiate ----

        internal static Object CloneObject(Object original, Vector3? position, Quaternion rotation, bool bPlace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject goSrc = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (goSrc == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> srcTree = Subtree(goSrc);
            List<GameObject> dstTree = new List<GameObject>();
            foreach (GameObject s in srcTree)
            {
                GameObject d = new GameObject(s.name, true);
                d.tag = s.tag;
                d.layer = s.layer;
                d.m_bActiveSelf = s.m_bActiveSelf;
                map[s] = d;
                map[s.transform] = d.transform;
                dstTree.Add(d);
                foreach (Component c in s.m_lstComponents)
                {
                    if (c is Transform) continue;
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_gameObject = d;
                    d.m_lstComponents.Add(n);
                    map[c] = n;
                }
            }
            for (int i = 0; i < srcTree.Count; i++)
            {
                Transform st = srcTree[i].transform, dt = dstTree[i].transform;
                dt.m_localPosition = st.m_localPosition;
                dt.m_localRotation = st.m_localRotation;
                dt.m_localScale = st.m_localScale;
                if (i > 0)
                {
                    dt.m_parent = (Transform)map[st.m_parent];
                    dt.m_parent.m_lstChildren.Add(dt);
                }
            }
            GameObject root = dstTree[0];
            root.name = goSrc.name + "(Clone)";
            root.transform.m_localPosition = bPlace ? position.Value : goSrc.transform.position;
            root.transform.m_localRotation = bPlace ? rotation : goSrc.transform.rotation;
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Behaviour) ((Behaviour)kv.Value).m_bEnabled = ((Behaviour)kv.Key).m_bEnabled;
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
            }
            foreach (GameObject d in dstTree) Register(d);
            foreach (GameObject d in dstTree)
            {
                foreach (Component c in d.m_lstComponents.ToArray())
                {
                    if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
                }
            }
            return map[original];
        }

        static Object CloneAsset(Object original)
        {
            Object n = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, n, original.GetType(), null);
            n.name = original.name + "(Clone)";
            return n;
        }

        // Unity copies serialized fields (public or [SerializeField]); engine-side state (value fields,
        // strings, object references) of other fields is copied too, so stand-in widgets keep their values.
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool bSerialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    object v = f.GetValue(src);
                    if (v == null || v is string || f.FieldType.IsValueType || v is Object)
                    {
                        f.SetValue(dst, Remap(v, map));
                    }
                    else if (bSerialized)
                    {
                        object c = CloneValue(v, map);
                        if (c != null) f.SetValue(dst, c);
                    }
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            Object n;
            if (o != null && map != null && map.TryGetValue(o, out n)) return n;
            return v;
        }

        // arrays and lists get their own copy; anything else is left as constructed
        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            Type t = v.GetType();
            if (v is string || t.IsValueType || v is Object) return Remap(v, map);
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                // An element that is not a value, string, Object, array or list comes back null
                // from CloneValue. The copy then shares that instance with the original, whereas
                // Unity copies a [Serializable] class element by value.
                for (int i = 0; i < a.Length; i++) n.SetValue(a.GetValue(i) == null ? null : CloneValue(a.GetValue(i), map) ?? a.GetValue(i), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v;
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in a) n.Add(e == null ? null : CloneValue(e, map) ?? e);
                return n;
            }
            // A serialized field of any other class type gets null here, so CopyFields leaves it
            // as the clone's constructor set it. Unity would copy a [Serializable] class field's
            // contents from the original.
            return null;
        }
    }
}
