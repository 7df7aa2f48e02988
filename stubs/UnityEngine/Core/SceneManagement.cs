// Stand-in for the Unity engine (UnityEngine.SceneManagement), not the Unity engine itself.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        static int _nextHandle;
        public readonly int handle = ++_nextHandle;
        public string name;
        public bool isLoaded;
    }

    public struct Scene
    {
        internal readonly SceneData _d;
        internal Scene(SceneData d) { _d = d; }

        public string name => _d?.name;
        public bool isLoaded => _d != null && _d.isLoaded;
        /// <summary>
        /// An invalid Scene gives an empty array here; Unity throws an ArgumentException when the
        /// scene is invalid or not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            if (_d != null) foreach (var g in Host._objects) if (!g._destroyed && g._scene == _d && g.transform.parent == null) l.Add(g);
            return l.ToArray();
        }

        /// <summary>
        /// Unlike Unity's Scene, this stub defines no == or != operators, so scenes have to be
        /// compared with Equals.
        /// </summary>
        public override bool Equals(object o) => o is Scene s && s._d == _d;
        public override int GetHashCode() => _d?.handle ?? 0;
    }

    public class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => Host._scenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(Host._scenes[index]);
        public static Scene GetActiveScene() => new Scene(Host._active);
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in Host._scenes) if (s.name == name) return new Scene(s);
            return default;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestLoad(sceneName, mode, null);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Host.RequestLoad(sceneName, mode, op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var scene = GetSceneByName(sceneName);
            return scene.isLoaded ? Host.RequestUnload(scene._d) : null;
        }

        internal static void FireLoaded(Scene s, LoadSceneMode m) => sceneLoaded?.Invoke(s, m);
        internal static void ClearEvents() => sceneLoaded = null;
    }
}
