// Stand-in for UnityEngine.GameObject: components, active flags, tags, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroy;
        /// <summary>Built from the scene table (or below such an object): missing children and engine components appear blank.</summary>
        internal bool placeholder;
        /// <summary>A prefab asset from Resources: not in the scene, its scripts do not run.</summary>
        internal bool asset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool register, Type transformType = null)
        {
            this.name = name;
            var tr = (Transform)Activator.CreateInstance(transformType ?? typeof(Transform), true);
            tr.gameObject = this;
            components.Add(tr);
            if (register) Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }
        /// <summary>
        /// This always gives the active scene, unlike Unity, where an object reports the scene it
        /// belongs to, for example the DontDestroyOnLoad scene after DontDestroyOnLoad.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) Engine.ActiveChanged(this, nowActive);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // Unity's GetComponent never adds a component, but in this stub a placeholder object
            // creates and returns a blank one of a blankable type on request.
            if (placeholder && Engine.IsBlankable(type)) return Engine.AddComponent(this, type, true);
            return null;
        }
        public Component GetComponent(string typeName)
        {
            return components.FirstOrDefault(c => c.GetType().Name == typeName);
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)components.FirstOrDefault(c => c is T);
            return component != null;
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.asset) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // Every ancestor is searched whatever its active state, unlike Unity, whose
            // GetComponentInParent without includeInactive skips inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.components.OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && Engine.CallMessage(mb, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by a path such as "Canvas/Panel".</summary>
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            if (path.IndexOf('/') >= 0) return Engine.FindPath(path, true);
            return Engine.AllSceneObjects().FirstOrDefault(g => g.name == path && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws; this stub
            // keeps no list of defined tags.
            return Engine.AllSceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllSceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }
}
