// Stand-in for the Unity engine (Object.Instantiate's copying), not the Unity engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, map, 0);
                copy._name = so.name + "(Clone)";
                Host.AddScriptable(copy);
                return copy;
            }
            var src = original as GameObject ?? (original as Component)?._go;
            if (src == null) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            bool wasAsset = Host._makingAsset;
            Host._makingAsset = false;
            Host.BeginDefer();
            try
            {
                var pairs = new List<KeyValuePair<Component, Component>>();
                var root = CloneTree(src, map, pairs);
                root._name = src._name + "(Clone)";
                var st = src.transform; var t = root.transform;
                t.localPosition = st.position; t.localRotation = st.rotation;
                if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
                return original is Component c ? (Object)map[c] : root;
            }
            finally
            {
                Host._makingAsset = wasAsset;
                Host.EndDefer();
            }
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src._name) { tag = src.tag, layer = src.layer };
            g._activeSelf = src._activeSelf;
            map[src] = g;
            var st = src.transform;
            if (st.GetType() != typeof(Transform)) Host.AddComponent(g, st.GetType());
            var t = g.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            foreach (var c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._go = g;
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                g._components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                if (copy is MonoBehaviour mb) Host.Register(mb);
            }
            foreach (var ch in st._children)
            {
                var cg = CloneTree(ch._go, map, pairs);
                cg.transform._parent = t;
                t._children.Add(cg.transform);
            }
            return g;
        }

        static bool Builtin(Type t) => t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));

        static bool Core(Type t) => t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);

        static bool HasAttr(FieldInfo f, string name)
        {
            foreach (var a in f.CustomAttributes) if (a.AttributeType.Name == name) return true;
            return false;
        }

        static bool Serializable(Type t)
        {
            // Unity serializes a struct field only if the struct is a built-in Unity type, a
            // primitive, an enum or marked Serializable; this stub accepts any value type and
            // copies its whole value.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Unity does not serialize nested collections such as jagged arrays or List<List<T>>;
            // this stub copies them, because it checks each element type recursively.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsSerializable || Builtin(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (var t = src.GetType(); !Core(t); t = t.BaseType)
            {
                bool full = Builtin(t);
                foreach (var f in t.GetFields(Fields))
                {
                    // Unity copies SerializeReference fields of abstract or interface type and
                    // keeps their shared references; here such fields fail Serializable and are
                    // skipped, and a plain object that several fields share becomes separate
                    // copies.
                    if (!full && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || HasAttr(f, "SerializeField") || HasAttr(f, "SerializeReference")) || !Serializable(f.FieldType)))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, full, depth));
                }
            }
        }

        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate r = null;
            foreach (var one in d.GetInvocationList())
                r = Delegate.Combine(r, one.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(one.GetType(), m, one.Method) : one);
            return r;
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool full, int depth)
        {
            // Unity's serializer gives the clone a new empty instance for a null field of a
            // serializable plain class; this stub keeps the field null.
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (v is Delegate del) return Rebind(del, map);
            if (t.IsValueType || v is string || v is Type) return v;
            if (depth > 10) return full ? v : null;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, full, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) r.Add(CopyValue(x, map, full, depth + 1));
                return r;
            }
            if (full && v is IDictionary d)
            {
                var r = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) r[e.Key] = CopyValue(e.Value, map, true, depth + 1);
                return r;
            }
            if (!t.IsSerializable && !Builtin(t)) return full ? v : null;
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
