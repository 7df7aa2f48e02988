// Stand-in for the Unity engine (UnityEngine.GameObject), not the Unity engine itself.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _asset;
        internal SceneData _scene;
        Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            _name = name;
            _asset = Host._makingAsset;
            _transform = new Transform();
            _transform._go = this;
            _components.Add(_transform);
            Host.AddGameObject(this);
            if (components != null) foreach (var t in components) AddComponent(t);
        }

        public Transform transform => _transform;
        internal void SetTransform(Transform t) => _transform = t;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || _asset) return false;
                for (var t = _transform; t != null; t = t._parent) if (!t._go._activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            var before = Host.Snapshot(this);
            _activeSelf = value;
            Host.ActivationChanged(before);
        }


        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Host.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); Collect(l, false, false); return l.ToArray(); }
        public T GetComponentInChildren<T>() { var l = new List<T>(); Collect(l, true, false, true); return l.Count > 0 ? l[0] : default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, true, includeInactive); return l.ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
                if (t._go.activeInHierarchy)
                    foreach (var c in t._go._components) if (c is T r && !c._destroyed) return r;
            return default;
        }

        void Collect<T>(List<T> into, bool children, bool includeInactive, bool firstOnly = false)
        {
            if (includeInactive || !children || activeInHierarchy)
                foreach (var c in _components) if (c is T r && !c._destroyed) { into.Add(r); if (firstOnly) return; }
            if (!children) return;
            foreach (var ch in _transform._children)
            {
                ch._go.Collect(into, true, includeInactive, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        /// <summary>
        /// A message with no receiver is skipped silently in this stub, unlike Unity, whose default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var c in _components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) Host.CallByName(mb, methodName, value, value != null);
        }

        public static GameObject Find(string name) => Host.FindGameObject(name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
        /// unlike Unity, which throws for a tag missing from the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Host._objects) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var g in Host._objects) if (g.tag == tag && g.activeInHierarchy) l.Add(g);
            return l.ToArray();
        }
    }
}
