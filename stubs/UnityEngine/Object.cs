// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] readonly int id = ++nextId;
        [NonSerialized] string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null);
        /// <summary>
        /// The rotation argument is ignored and only the position reaches the clone; Unity applies
        /// the rotation as well.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position);
        public static void Destroy(Object obj) => Engine.DestroyLater(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.AllObjects())
                if (g.activeInHierarchy) foreach (Component c in g.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public GameObject(string name, params Type[] comps)
        {
            this.name = name;
            Add(typeof(Transform), false);
            Engine.AddRoot(transform);
            foreach (Type t in comps) AddComponent(t);
        }
        internal GameObject(string name, Type transformType) { this.name = name; Add(transformType, false); }
        public Transform transform => components.Count > 0 ? (Transform)components[0] : null;
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool before = activeInHierarchy;
            _active = value;
            if (before != activeInHierarchy) Engine.ActivationChanged(this, !before);
        }
        internal Component Add(Type type, bool life)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            components.Add(c);
            Serialization.ApplyDefaults(c);
            if (c is MonoBehaviour mb) Engine.Register(mb);
            if (life && activeInHierarchy) Engine.Activate(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) Transform.Swap(this, new RectTransform());
                return transform;
            }
            // Only the first required type is read; Unity also adds the second and third types a
            // RequireComponent names.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            return Add(type, true);
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Walk().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            // Walks the parents without checking whether they are active, so an inactive ancestor
            // can supply the result; Unity's parameterless GetComponentInParent skips inactive
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parent) { Component c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
            return default(T);
        }
        /// <summary>
        /// Matches the whole name only; Unity also accepts a path with slashes to reach a child.
        /// </summary>
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        public override string name { get => _go?.name; set { if (_go != null) _go.name = value; } }
        public string tag { get => _go.tag; set => _go.tag = value; }
        public bool CompareTag(string t) => _go.tag == t;
        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_go != null && _go.activeInHierarchy) { if (value) Engine.Activate(this); else Engine.Deactivate(this); }
            }
        }
        public bool isActiveAndEnabled => _enabled && _go != null && _go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnabled;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) StopCoroutine(c); }
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject s = (ScriptableObject)Activator.CreateInstance(type, true);
            s.name = "";
            Serialization.ApplyDefaults(s);
            Engine.Send(s, "Awake");
            Engine.Send(s, "OnEnable");
            return s;
        }
    }
}
