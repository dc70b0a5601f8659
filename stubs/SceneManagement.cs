// A stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity itself. There are no
// scene files: the host registers a builder for each scene name, which lays out its objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => SceneManager.Objects.ToArray();
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new();
        private static Scene _active;
        private static (string Name, AsyncOperation Operation)? _pending;

        internal static List<GameObject> Objects = new();
        internal static bool Loading;

        /// <summary>
        /// For the host: the builder creates the scene's objects and sets their fields.
        /// </summary>
        public static void Register(string sceneName, Action build) => Builders[sceneName] = build;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        /// <summary>
        /// The load takes effect at the end of the current frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Builders.ContainsKey(sceneName))
                throw new ArgumentException($"No scene named '{sceneName}' is registered.");
            _pending = (sceneName, new AsyncOperation());
            return _pending.Value.Operation;
        }

        internal static void EndOfFrame()
        {
            if (_pending == null) return;
            var (name, operation) = _pending.Value;
            _pending = null;

            foreach (var o in Objects)
            {
                if (o.activeSelf) o.Deactivate();
                o.Destroyed = true;
            }
            Objects = new();
            PlayerLoop.Reset();

            Loading = true;
            Builders[name]();
            Loading = false;
            _active = new Scene { name = name };
            foreach (var o in Objects.ToArray())
            {
                if (o.activeSelf) o.Activate();
            }
            operation.isDone = true;
        }
    }
}
