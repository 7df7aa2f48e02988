// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour), not the Unity engine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        public string tag { get => _go.tag; set => _go.tag = value; }
        public bool CompareTag(string tag) => _go.tag == tag;

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        /// <summary>
        /// Unity also offers GetComponentInChildren and GetComponentInParent overloads that take
        /// includeInactive; this stub has only the parameterless ones.
        /// </summary>
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();

    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb) Host.Refresh(mb);
            }
        }

        public bool isActiveAndEnabled => this is MonoBehaviour mb ? mb._live : _enabled && _go != null && _go.activeInHierarchy;
    }

    /// <summary>
    /// Unity's MonoBehaviour also has Invoke, InvokeRepeating, CancelInvoke and print; this stub
    /// has only the coroutine calls.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _live, _pending;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var e = Host.CallByName(this, methodName, value, value != null) as IEnumerator;
            return e == null ? null : Host.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Host.StopRoutines(this, routine, null);
        public void StopCoroutine(string methodName) => Host.StopRoutines(this, null, methodName);
        public void StopAllCoroutines() => Host.StopRoutines(this, null, null, true);


    }
}
