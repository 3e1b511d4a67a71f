// Stand-in for Unity's player loop: the fixed frame, lifecycle messages, coroutines, Invoke, destroys and scene loads.
// Engine is this stand-in's own entry point for the host (player/) and the tests; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame runs one fixed pass: pending Starts, FixedUpdate, Update, due Invokes,
    /// coroutines, LateUpdate, OnPostRender on camera objects, end-of-frame coroutines, then
    /// destroys and scene loads, and last a 1/60-second time step. Unlike Unity, FixedUpdate runs
    /// exactly once per frame, even when timeScale is 0, because no fixed timestep is kept apart
    /// from the frame.
    /// </summary>
    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        internal static string pendingScene;
        internal static AsyncOperation pendingSceneOp;
        internal static bool inEndOfFrame;
        private static GameObject dragTarget;
        private static bool dragging;

        /// <summary>
        /// What the screen shows, pixel by pixel, for ReadPixels (there is no renderer). A test sets the picture it
        /// needs; until then every pixel has a colour of its own, so no two points of the screen read alike.
        /// </summary>
        public static Func<int, int, Color> ScreenPixels = TestPattern;
        private static Color TestPattern(int x, int y) { return new Color((x & 1023) / 1023f, (y & 1023) / 1023f, ((x >> 10) + 4 * (y >> 10)) / 16f, 1f); }

        internal class Invocation
        {
            public readonly string method;
            public double due;
            public readonly float repeat;
            public Invocation(string method, float time, float repeat)
            {
                this.method = method;
                due = Time.timeAsDouble + time;
                this.repeat = repeat;
            }
        }

        // ---------------- host API ----------------

        /// <summary>Loads a scene from the table at once (as the player does at start-up).</summary>
        public static void LoadScene(string sceneName) { SceneManagement.SceneManager.LoadNow(sceneName); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            Input.BeginFrame();
            if (dragTarget != null) Drag();
            RunPendingStarts();
            Each("FixedUpdate");
            Each("Update");
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray()) if (co.Ready()) co.Step();
            Each("LateUpdate");
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && mb.owner.components.OfType<Camera>().Any()) CallMessage(mb, "OnPostRender", null);
            inEndOfFrame = true;
            foreach (Coroutine co in coroutines.ToArray()) if (co.wait is WaitForEndOfFrame && co.waitFrame <= Time.frameCount) co.Step();
            inEndOfFrame = false;
            EndOfFrame();
            Time.Advance();
        }

        /// <summary>Start for every active script that has not had it, as Unity runs them before the frame's input.</summary>
        public static void RunPendingStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    CallMessage(mb, "Start", null);
                }
        }

        /// <summary>Clears every object and all state: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingScene = null;
            pendingSceneOp = null;
            dragTarget = null;
            ScreenPixels = TestPattern;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            SceneManagement.SceneManager.Reset();
        }

        /// <summary>A key held during the next frame.</summary>
        public static void QueueKey(KeyCode key) { Input.Slot(0).keys.Add(key); }

        /// <summary>Finger 0 (mouse button 0) down along the points, one a frame, then lifted.</summary>
        public static void QueuePointer(Vector2[] points)
        {
            for (int i = 0; i < points.Length; i++) Input.Slot(i).pointer = points[i];
            Input.Slot(points.Length);
        }

        /// <summary>
        /// Finger 0 drags target along the points, as the event system delivers it for the object under the finger:
        /// OnBeginDrag and OnDrag on the first frame, OnDrag on each next one, OnEndDrag once the finger is lifted.
        /// </summary>
        public static void QueueDrag(GameObject target, Vector2[] points)
        {
            QueuePointer(points);
            dragTarget = target;
            dragging = false;
        }
        /// <summary>
        /// Unity's event system begins a drag only after the pointer moves past its drag threshold,
        /// and finds the target by raycast. Here the test names the target, and OnBeginDrag comes
        /// on the first frame the finger is down, whether it moved or not.
        /// </summary>
        private static void Drag()
        {
            var data = new EventSystems.PointerEventData(null) { position = Input.mousePosition };
            foreach (Component c in dragTarget.GetComponents<Component>())
            {
                if (!Input.GetMouseButton(0)) (c as EventSystems.IEndDragHandler)?.OnEndDrag(data);
                else
                {
                    if (!dragging) (c as EventSystems.IBeginDragHandler)?.OnBeginDrag(data);
                    (c as EventSystems.IDragHandler)?.OnDrag(data);
                }
            }
            dragging = true;
            if (!Input.GetMouseButton(0)) dragTarget = null;
        }

        public static IEnumerable<GameObject> Roots { get { return roots.Where(g => !g.destroyed).ToArray(); } }

        /// <summary>
        /// The object at a path from a root object, such as "Canvas/Panel/okButton" (existing objects only); among
        /// children of the same name, "Item#3" is the third.
        /// </summary>
        public static GameObject FindPath(string path) { return FindPath(path, false); }

        internal static GameObject FindPath(string path, bool activeOnly)
        {
            string p = path.Trim('/');
            int slash = p.IndexOf('/');
            string rootName = slash < 0 ? p : p.Substring(0, slash);
            // "name#N" is the Nth of the root objects named "name", as it is for children; a plain name tries each.
            string name = Transform.Numbered(rootName, roots.Where(r => !r.destroyed), out int nth);
            bool numbered = name != rootName;
            foreach (GameObject root in roots.ToArray())
            {
                if (root.destroyed || root.name != name || (numbered && --nth > 0)) continue;
                GameObject found = slash < 0 ? root : root.transform.FindExisting(p.Substring(slash + 1))?.gameObject;
                if (found != null && (!activeOnly || found.activeInHierarchy)) return found;
                if (numbered) return null;
            }
            return null;
        }

        /// <summary>The table's rows: the object at the path ("name#N" the Nth of that name), made blank where missing.</summary>
        internal static Transform FindOrMake(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                string name = Transform.Numbered(part, t.children.Where(c => !c.destroyed).Select(c => c.gameObject), out int n);
                int have = t.children.Count(c => !c.destroyed && c.gameObject.name == name);
                for (int i = have; i < n; i++)
                {
                    var go = new GameObject(name, false, t is RectTransform ? typeof(RectTransform) : null) { placeholder = true, asset = t.gameObject.asset };
                    go.transform.parentTransform = t;
                    t.children.Add(go.transform);
                }
                t = t.children.Where(c => !c.destroyed && c.gameObject.name == name).Skip(n - 1).First();
            }
            return t;
        }

        // ---------------- objects ----------------

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root.transform, list);
            return list;
        }
        private static void Walk(Transform t, List<GameObject> list)
        {
            if (t.destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, list);
        }

        internal static bool IsBlankable(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !typeof(Transform).IsAssignableFrom(type) && !IsScriptType(type);
        }
        internal static bool IsScriptType(Type type) { return type.Assembly.GetName().Name == "Assembly-CSharp"; }

        internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("Can't add component of type " + type.Name);
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && go.GetComponents(req).Length == 0 && !req.IsAbstract) AddComponent(go, req, lifecycle);
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (go.placeholder) Placeholders.FillFields(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (lifecycle && go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.enabledCalled = true;
                CallMessage(mb, "OnEnable", null);
            }
        }

        /// <summary>Awake and OnEnable for every script below an object that has just become active.</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Awaken(mb);
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive) ActivateTree(go);
            else DeactivateTree(go);
        }
        private static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) DeactivateTree(child.gameObject);
        }
        private static void Disable(MonoBehaviour mb)
        {
            foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
            CallOnDisable(mb);
        }
        private static void CallOnDisable(MonoBehaviour mb)
        {
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            CallMessage(mb, "OnDisable", null);
        }

        /// <summary>A script's own enabled flag: unlike deactivating its object, this leaves its coroutines running.</summary>
        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value) Awaken(mb);
            else CallOnDisable(mb);
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                Transform t = go.transform;
                if (t.parentTransform != null) t.parentTransform.children.Remove(t);
                roots.Remove(go);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.owner?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!c.owner.asset) Disable(mb);
                mb.invokes.Clear();
                if (mb.awoken) CallMessage(mb, "OnDestroy", null);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        private static void EndOfFrame()
        {
            for (int i = delayedDestroy.Count - 1; i >= 0; i--)
                if (Time.timeAsDouble >= delayedDestroy[i].Value - 1e-6)
                {
                    pendingDestroy.Add(delayedDestroy[i].Key);
                    delayedDestroy.RemoveAt(i);
                }
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingSceneOp;
                if (op == null || op.allowSceneActivation)
                {
                    pendingScene = null;
                    pendingSceneOp = null;
                    SceneManagement.SceneManager.LoadNow(scene);
                    if (op != null) op.Finish();
                }
            }
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallMessage(mb, message, null);
        }

        private static void RunInvokes()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.invokes.Count == 0 || mb.destroyed) continue;
                foreach (Invocation inv in mb.invokes.ToArray())
                {
                    if (Time.timeAsDouble < inv.due - 1e-6) continue;
                    if (inv.repeat > 0f) inv.due += inv.repeat;
                    else mb.invokes.Remove(inv);
                    if (!CallMessage(mb, inv.method, null))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            }
        }

        // ---------------- messages ----------------

        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name, as Unity does; exceptions are logged and the frame goes on.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = null;
            object[] args = null;
            if (arg != null)
            {
                m = FindMethod(mb.GetType(), name, 1);
                if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) args = new[] { arg };
                else m = null;
            }
            if (m == null) m = FindMethod(mb.GetType(), name, 0);
            if (m == null && arg == null)
            {
                m = FindMethod(mb.GetType(), name, 1);
                if (m != null) args = new object[] { m.GetParameters()[0].HasDefaultValue ? m.GetParameters()[0].DefaultValue : null };
            }
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && mb.owner.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        // ---------------- types ----------------

        private static bool assembliesLoaded;
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>Loads the assemblies beside the program, once: the scripts' own loads only when one of its types is first used.</summary>
        public static void LoadAssemblies()
        {
            if (assembliesLoaded) return;
            assembliesLoaded = true;
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try { Assembly.LoadFrom(dll); } catch (Exception) { }
            }
        }

        /// <summary>A script or engine type by its class name, looked up in every assembly beside the program.</summary>
        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out Type cached)) return cached;
            Type t = Search(name);
            if (t == null && !assembliesLoaded)
            {
                LoadAssemblies();
                t = Search(name);
            }
            if (t != null) typeCache[name] = t;
            return t;
        }
        private static Type Search(string name)
        {
            Type best = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (Type t in types)
                {
                    if (t.FullName != name && t.Name != name) continue;
                    if (!typeof(Object).IsAssignableFrom(t)) continue;
                    if (best == null || IsScriptType(t)) best = t;
                }
            }
            return best;
        }
    }
}
