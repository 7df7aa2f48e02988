// Stand-in for the Unity engine's player loop (the host driver of the stand-in), not the Unity engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; private set; }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> _scriptables = new List<ScriptableObject>();
        internal static readonly List<SceneData> _scenes = new List<SceneData>();
        internal static SceneData _active, _building;
        static readonly SceneData _ddol = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        internal static bool _makingAsset;
        static int _defer;
        static readonly List<MonoBehaviour> _pending = new List<MonoBehaviour>();
        static bool _inFrame, _loading;
        static float _fixedAcc;
        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<LoadReq> _loads = new List<LoadReq>();
        static readonly List<KeyValuePair<GameObject, GameObject>> _touching = new List<KeyValuePair<GameObject, GameObject>>();

        sealed class LoadReq { public string name; public LoadSceneMode mode; public AsyncOperation op; public SceneData unload; }
        enum Phase { Fixed, Update, EndOfFrame }

        static Host() { _active = new SceneData { name = "", isLoaded = true }; _scenes.Add(_active); }

        // ---------- public driver ----------

        public static void Reset()
        {
            foreach (var g in _objects) { g._destroyed = true; foreach (var c in g._components) c._destroyed = true; }
            foreach (var s in _scriptables) s._destroyed = true;
            _objects.Clear(); _behaviours.Clear(); _scriptables.Clear(); _scenes.Clear();
            _builders.Clear(); _pending.Clear(); _routines.Clear();
            _toDestroy.Clear(); _loads.Clear(); _touching.Clear(); Resources._assets.Clear(); Log.Clear();
            Input._held.Clear(); Input._prev.Clear(); Input._release.Clear(); Input._axes.Clear(); Input._joysticks = new string[0]; Input._mouse = Vector3.zero;
            SceneManager.ClearEvents();
            Time.Reset();
            Screen.ResetState(); QualitySettings.ResetState(); LayerMask.ResetNames(); Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            EngineHooks.Reset(); I2.Loc.LocalizationManager.ResetState(); GalaxyCSharp.GalaxyInstance.ResetState();
            // Every reset seeds the random generator with 0, so runs repeat exactly, unlike Unity,
            // which picks a different seed at each startup.
            Random.InitState(0);
            _fixedAcc = 0f; _defer = 0; _inFrame = false; _loading = false; _makingAsset = false; _building = null; QuitRequested = false;
            _active = new SceneData { name = "", isLoaded = true };
            _scenes.Add(_active);
        }

        public static void RegisterScene(string name, Action build) => _builders[name] = build;

        // The project's settings: a named user layer (8-31), and the quality levels (the last one is the default).
        public static void DeclareLayer(int layer, string name) => LayerMask._names[layer] = name;
        public static void DeclareQualityLevels(params string[] names) => QualitySettings.Declare(names);

        public static void RegisterResource(string path, Object asset) => Resources._assets[path] = asset;
        public static AudioClip OneShotPlaying(AudioSource source) => source.OneShotPlaying;
        public static void SetDataPath(string path) => Application._persistentDataPath = path;
        public static void SetJoystickNames(params string[] names) => Input._joysticks = names ?? new string[0];

        public static GameObject Prefab(string name, Action<GameObject> setup = null)
        {
            bool was = _makingAsset;
            _makingAsset = true;
            try { var g = new GameObject(name); setup?.Invoke(g); return g; }
            finally { _makingAsset = was; }
        }

        public static void PressButton(string name) { SetHeld("b:" + name, true); Input._release.Add("b:" + name); }
        public static void SetKey(KeyCode key, bool down) => SetHeld(Input.K(key), down);
        public static void PressKey(KeyCode key) { SetHeld(Input.K(key), true); Input._release.Add(Input.K(key)); }
        public static void SetAxis(string name, float value) => Input._axes[name] = value;
        public static void SetMousePosition(Vector3 screen) => Input._mouse = screen;
        static void SetHeld(string id, bool down) { Input._release.Remove(id); if (down) Input._held.Add(id); else Input._held.Remove(id); }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-3);
            for (int i = 0; i < n; i++) Step(dt);
        }

        public static void Step(float dt = 1f / 60f)
        {
            if (_inFrame) throw new InvalidOperationException("Host.Step called from inside a frame");
            _inFrame = true;
            try
            {
                Time._frameCount++;
                // Real time since startup advances by the simulated step in this stub, not by
                // wall-clock time as Unity's realtimeSinceStartup does.
                Time._unscaledDeltaTime = dt; Time._unscaledTime += dt; Time._realtime += dt;
                Time._deltaTime = dt * Time.timeScale;
                Time._time += Time._deltaTime;
                RunStarts();
                _fixedAcc += Time._deltaTime;
                // At most 200 fixed steps run in one frame, and then the leftover accumulator is
                // dropped, and deltaTime above is never clamped; Unity instead limits catch-up and
                // clamps deltaTime through Time.maximumDeltaTime.
                for (int guard = 0; _fixedAcc >= Time.fixedDeltaTime - 1e-6f; guard++)
                {
                    if (guard == 200) { _fixedAcc = 0f; break; }
                    _fixedAcc -= Time.fixedDeltaTime;
                    Time._fixedTime += Time.fixedDeltaTime;
                    Time._inFixed = true;
                    try
                    {
                        ForLive(m => m.FixedUpdate);
                        // No physics runs in this stub: stay messages go only to pairs entered
                        // through Trigger, whereas Unity's physics step finds the contacts itself.
                        TriggerStays();
                        Resume(Phase.Fixed);
                    }
                    finally { Time._inFixed = false; }
                }
                EngineHooks.BeforeUpdate();
                ForLive(m => m.Update);
                Resume(Phase.Update);
                ForLive(m => m.LateUpdate);
                Resume(Phase.EndOfFrame);
                RunDestroys();
                RunLoads();
                _objects.RemoveAll(g => g._destroyed);
                _behaviours.RemoveAll(b => b._destroyed);
            }
            finally
            {
                Input._prev.Clear();
                Input._prev.UnionWith(Input._held);
                foreach (var id in Input._release) Input._held.Remove(id);
                Input._release.Clear();
                _inFrame = false;
            }
        }

        public static void Trigger(GameObject a, GameObject b, bool enter = true)
        {
            _touching.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
            if (Off(a) || Off(b)) return;
            if (enter) _touching.Add(new KeyValuePair<GameObject, GameObject>(a, b));
            string msg = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            Deliver(a, msg, ColliderOf(b));
            Deliver(b, msg, ColliderOf(a));
        }

        static void TriggerStays()
        {
            _touching.RemoveAll(p => !p.Key || !p.Value);
            foreach (var p in _touching.ToArray())
                if (p.Key.activeInHierarchy && p.Value.activeInHierarchy && !Off(p.Key) && !Off(p.Value))
                {
                    Deliver(p.Key, "OnTriggerStay2D", ColliderOf(p.Value));
                    Deliver(p.Value, "OnTriggerStay2D", ColliderOf(p.Key));
                }
        }

        public static void Collide(GameObject a, GameObject b)
        {
            // Only the enter message is sent in this stub, with no OnCollisionStay2D or
            // OnCollisionExit2D, which Unity's physics sends while contact lasts and when it ends.
            Deliver(a, "OnCollisionEnter2D", new Collision2D(b, ColliderOf(b), ColliderOf(a)));
            Deliver(b, "OnCollisionEnter2D", new Collision2D(a, ColliderOf(a), ColliderOf(b)));
        }

        static Collider2D ColliderOf(GameObject g) => g ? g.GetComponent<Collider2D>() : null;

        // Colliders all disabled: such an object takes part in no trigger, as in Unity.
        static bool Off(GameObject g)
        {
            var colliders = g ? g.GetComponents<Collider2D>() : new Collider2D[0];
            return colliders.Length > 0 && Array.TrueForAll(colliders, c => !c.enabled);
        }

        internal static void Deliver(GameObject g, string msg, object arg)
        {
            if (!g || !g.activeInHierarchy) return;
            foreach (var c in g._components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
                var m = Method(mb.GetType(), msg, 1);
                if (m == null) continue;
                if (Invoke(m, mb, arg) is IEnumerator e) StartRoutine(mb, e, msg);
            }
        }

        internal static void Write(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }

        internal static void QuitNow()
        {
            QuitRequested = true;
            foreach (var b in _behaviours.ToArray())
                if (!b._destroyed && b._go.activeInHierarchy) Call(M(b).OnApplicationQuit, b);
        }

        // ---------- messages ----------

        internal sealed class Msgs
        {
            public Func<object, object> Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit;
        }
        static readonly Dictionary<Type, Msgs> _msgs = new Dictionary<Type, Msgs>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        static Msgs M(Object o)
        {
            var t = o.GetType();
            if (_msgs.TryGetValue(t, out var m)) return m;
            m = new Msgs
            {
                Awake = Compile(Method(t, "Awake", 0)), OnEnable = Compile(Method(t, "OnEnable", 0)), Start = Compile(Method(t, "Start", 0)),
                Update = Compile(Method(t, "Update", 0)), LateUpdate = Compile(Method(t, "LateUpdate", 0)), FixedUpdate = Compile(Method(t, "FixedUpdate", 0)),
                OnDisable = Compile(Method(t, "OnDisable", 0)), OnDestroy = Compile(Method(t, "OnDestroy", 0)), OnApplicationQuit = Compile(Method(t, "OnApplicationQuit", 0)),
            };
            _msgs[t] = m;
            return m;
        }

        internal static MethodInfo Method(Type t, string name, int args)
        {
            var key = (t, name, args);
            if (_methods.TryGetValue(key, out var found)) return found;
            for (var x = t; found == null && x != null && x != typeof(Object); x = x.BaseType)
                foreach (var mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == args) { found = mi; break; }
            _methods[key] = found;
            return found;
        }

        static Func<object, object> Compile(MethodInfo m)
        {
            if (m == null) return null;
            var p = Expression.Parameter(typeof(object));
            Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m);
            Expression body = m.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null, typeof(object))) : Expression.Convert(call, typeof(object));
            return Expression.Lambda<Func<object, object>>(body, p).Compile();
        }

        static object Call(Func<object, object> f, object target)
        {
            if (f == null) return null;
            try { return f(target); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        static object Invoke(MethodInfo m, object target, object arg)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        internal static MethodInfo MethodByName(MonoBehaviour b, string name, bool hasArg)
            => Method(b.GetType(), name, hasArg ? 1 : 0) ?? Method(b.GetType(), name, hasArg ? 0 : 1);

        internal static object CallByName(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            var m = MethodByName(b, name, hasArg);
            return m == null ? null : Invoke(m, b, arg);
        }

        // ---------- lifecycle ----------

        internal static void AddGameObject(GameObject g)
        {
            if (g._asset) return;
            g._scene = _building ?? _active;
            _objects.Add(g);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (!go) return null;
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added");
                return null;
            }
            // Only the first required type is added in this stub, while Unity's RequireComponent
            // can name up to three types and adds each one that is missing.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && !rc.m_Type0.IsAbstract && go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = go;
            if (c is Transform t) ReplaceTransform(go, t);
            else go._components.Add(c);
            if (c is MonoBehaviour mb) Register(mb);
            return c;
        }

        static void ReplaceTransform(GameObject go, Transform t)
        {
            var old = go.transform;
            t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
            t._parent = old._parent;
            if (t._parent != null) t._parent._children[t._parent._children.IndexOf(old)] = t;
            foreach (var ch in old._children) { ch._parent = t; t._children.Add(ch); }
            old._destroyed = true;
            go._components[0] = t;
            go.SetTransform(t);
        }

        internal static void Register(MonoBehaviour mb)
        {
            _behaviours.Add(mb);
            if (_defer > 0) { mb._pending = true; _pending.Add(mb); }
            else Refresh(mb);
        }

        internal static void BeginDefer() => _defer++;
        internal static void EndDefer()
        {
            if (--_defer > 0) return;
            _defer = 0;
            while (_pending.Count > 0)
            {
                var list = _pending.ToArray();
                _pending.Clear();
                foreach (var b in list) b._pending = false;
                foreach (var b in list) Refresh(b);
            }
        }

        internal static void Refresh(MonoBehaviour b)
        {
            if (b._destroyed || b._pending || (object)b._go == null) return;
            bool active = b._go.activeInHierarchy;
            var m = M(b);
            if (active && !b._awoken)
            {
                b._awoken = true;
                Call(m.Awake, b);
                if (b._destroyed) return;
                active = b._go.activeInHierarchy;
            }
            bool want = active && b._enabled && b._awoken;
            if (want == b._live) return;
            b._live = want;
            Call(want ? m.OnEnable : m.OnDisable, b);
        }

        internal static List<KeyValuePair<MonoBehaviour, bool>> Snapshot(GameObject root)
        {
            var l = new List<KeyValuePair<MonoBehaviour, bool>>();
            Walk(root, g => { bool a = g.activeInHierarchy; foreach (var c in g._components) if (c is MonoBehaviour mb) l.Add(new KeyValuePair<MonoBehaviour, bool>(mb, a)); });
            return l;
        }

        internal static void ActivationChanged(List<KeyValuePair<MonoBehaviour, bool>> before)
        {
            foreach (var p in before)
            {
                var b = p.Key;
                if (b._destroyed || (object)b._go == null) continue;
                if (p.Value && !b._go.activeInHierarchy) StopRoutines(b, null, null, true);
                Refresh(b);
            }
        }

        static void Walk(GameObject g, Action<GameObject> f)
        {
            f(g);
            foreach (var ch in g.transform._children.ToArray()) Walk(ch._go, f);
        }

        internal static void AddScriptable(ScriptableObject so)
        {
            _scriptables.Add(so);
            var m = M(so);
            Call(m.Awake, so);
            Call(m.OnEnable, so);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var b in _behaviours.ToArray())
                {
                    if (!b._live || b._started || b._destroyed) continue;
                    b._started = true; any = true;
                    if (Call(M(b).Start, b) is IEnumerator e) StartRoutine(b, e, "Start");
                }
                if (!any) break;
            }
        }

        static void ForLive(Func<Msgs, Func<object, object>> pick)
        {
            foreach (var b in _behaviours.ToArray())
                if (b._live && b._started && !b._destroyed) Call(pick(M(b)), b);
        }

        // ---------- destruction ----------

        internal static void ScheduleDestroy(Object o, float t) => _toDestroy.Add(new KeyValuePair<Object, float>(o, Time._time + t));

        static void RunDestroys()
        {
            var now = new List<Object>();
            _toDestroy.RemoveAll(p => { if (p.Value <= Time._time + 1e-5f) { now.Add(p.Key); return true; } return false; });
            foreach (var o in now) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            switch (o)
            {
                case GameObject g: DestroyObject(g); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: DestroyComponent(c); break;
                case ScriptableObject so:
                    var m = M(so);
                    Call(m.OnDisable, so); Call(m.OnDestroy, so);
                    so._destroyed = true; _scriptables.Remove(so);
                    break;
                default: o._destroyed = true; break;
            }
        }

        static void DestroyObject(GameObject root)
        {
            var all = new List<GameObject>();
            Walk(root, all.Add);
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb && mb._live && !mb._destroyed) { mb._live = false; Call(M(mb).OnDisable, mb); }
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) Call(M(mb).OnDestroy, mb);
            var t = root.transform;
            if (t._parent != null) { t._parent._children.Remove(t); t._parent = null; }
            foreach (var g in all)
            {
                g._destroyed = true;
                foreach (var c in g._components) { c._destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb._live) { mb._live = false; Call(M(mb).OnDisable, mb); }
                if (mb._awoken && !mb._destroyed) Call(M(mb).OnDestroy, mb);
                Forget(mb);
            }
            c._go._components.Remove(c);
            c._destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            StopRoutines(mb, null, null, true);
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?._go;
            if (!g) return;
            if (g.transform._parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            if (!g._asset) g._scene = _ddol;
        }

        // ---------- finding ----------

        internal static List<Object> FindObjects(Type type, bool first)
        {
            var r = new List<Object>();
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                foreach (var s in _scriptables) if (!s._destroyed && type.IsInstanceOfType(s)) { r.Add(s); if (first) break; }
                return r;
            }
            foreach (var g in _objects)
            {
                if (g._destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { r.Add(g); if (first) return r; continue; }
                foreach (var c in g._components)
                    if (!c._destroyed && type.IsInstanceOfType(c)) { r.Add(c); if (first) return r; }
            }
            return r;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            string rest = null, head = name.TrimStart('/');
            int slash = head.IndexOf('/');
            if (slash >= 0) { rest = head.Substring(slash + 1); head = head.Substring(0, slash); }
            bool rooted = name.StartsWith("/");
            foreach (var g in _objects)
            {
                if (g._destroyed || g._name != head || !g.activeInHierarchy) continue;
                if (rooted && g.transform._parent != null) continue;
                if (rest == null) return g;
                var t = g.transform.Find(rest);
                if (t != null && t._go.activeInHierarchy) return t._go;
            }
            return null;
        }

        // ---------- coroutines ----------

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner || !owner._go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { _owner = owner, _method = method };
            c._stack.Push(routine);
            _routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                if (c._owner._destroyed) { c._done = true; return; }
                var top = c._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c._done = true; return; }
                if (c._done) return;
                if (!more)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0) c._done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c._stack.Push(nested); continue; }
                if (y is Coroutine co && co._done) continue;
                c._wait = y;
                c._waitFrame = Time._frameCount;
                if (y is WaitForSeconds w) c._waitUntil = Time._time + w._seconds;
                return;
            }
        }

        static void Resume(Phase phase)
        {
            foreach (var c in _routines.ToArray())
            {
                if (c._done) continue;
                if (c._owner._destroyed) { c._done = true; continue; }
                bool ready;
                switch (c._wait)
                {
                    case WaitForSeconds _: ready = phase == Phase.Update && Time._frameCount > c._waitFrame && Time._time + 1e-5f >= c._waitUntil; break;
                    case Coroutine co: ready = co._done; break;
                    case AsyncOperation op: ready = op._isDone; break;
                    // Any other yield value, WaitForEndOfFrame and WaitForFixedUpdate included,
                    // resumes only in the Update phase of a later frame in this stub, while Unity
                    // resumes them after rendering of the same frame and after the next physics
                    // step.
                    default: ready = phase == Phase.Update && Time._frameCount > c._waitFrame; break;
                }
                if (ready) Advance(c);
            }
            _routines.RemoveAll(c => c._done);
        }

        internal static void StopRoutines(MonoBehaviour owner, Coroutine co, string name, bool all = false)
        {
            foreach (var c in _routines)
                if (c._owner == (object)owner && (all || c == co || (name != null && c._method == name)))
                    c._done = true;
        }

        // ---------- scenes ----------

        internal static void RequestLoad(string name, LoadSceneMode mode, AsyncOperation op)
        {
            // Outside a frame, a synchronous load builds the scene at once in this stub, while
            // Unity finishes SceneManager.LoadScene only in the next frame; inside a frame it
            // waits for RunLoads at the end of the current Step.
            if (op == null && !_inFrame && !_loading) { PerformLoad(name, mode); return; }
            _loads.Add(new LoadReq { name = name, mode = mode, op = op });
        }

        /// <summary>
        /// Any scene can be queued for unloading in this stub, the last loaded one included, which
        /// leaves no active scene; Unity refuses to unload the last loaded scene.
        /// </summary>
        internal static AsyncOperation RequestUnload(SceneData s)
        {
            var op = new AsyncOperation();
            _loads.Add(new LoadReq { unload = s, op = op });
            return op;
        }

        static void RunLoads()
        {
            for (int n = _loads.Count; n > 0 && _loads.Count > 0; n--)
            {
                var r = _loads[0];
                if (r.op != null && r.unload == null)
                {
                    if (!r.op._staged) { r.op._staged = true; break; }
                    if (!r.op.allowSceneActivation) break;
                }
                _loads.RemoveAt(0);
                if (r.unload != null) { if (r.unload.isLoaded) Unload(r.unload); }
                else PerformLoad(r.name, r.mode);
                r.op?.Finish();
            }
        }

        static void PerformLoad(string name, LoadSceneMode mode)
        {
            _builders.TryGetValue(name ?? "", out var build);
            // An unregistered name only logs here, yet the load still goes on: in Single mode
            // every scene is unloaded, an empty scene is made active and sceneLoaded fires, while
            // Unity logs the error and loads nothing.
            if (build == null)
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            bool wasLoading = _loading;
            _loading = true;
            if (mode == LoadSceneMode.Single) foreach (var s in _scenes.ToArray()) Unload(s);
            var sd = new SceneData { name = name, isLoaded = true };
            _scenes.Add(sd);
            if (mode == LoadSceneMode.Single || _active == null) _active = sd;
            Console.WriteLine("[scene] " + name);
            var wasBuilding = _building;
            _building = sd;
            _defer++;
            try { build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndDefer(); _building = wasBuilding; }
            try { SceneManager.FireLoaded(new Scene(sd), mode); }
            catch (Exception e) { Debug.LogException(e); }
            finally { _loading = wasLoading; }
        }

        static void Unload(SceneData s)
        {
            foreach (var g in new Scene(s).GetRootGameObjects()) DestroyObject(g);
            s.isLoaded = false;
            _scenes.Remove(s);
            if (_active == s) _active = _scenes.Count > 0 ? _scenes[0] : null;
        }
    }
}
