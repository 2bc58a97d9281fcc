// A stand-in for the Unity engine: SceneManager, Scene, LoadSceneMode and AsyncOperation; scene contents come from builders the host registers.
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(Scene s, LoadSceneMode m) => sceneLoaded?.Invoke(s, m);
        internal static void Reset() => sceneLoaded = null;

        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        /// <summary>Single mode: at the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, LoadSceneMode.Single, null);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, mode, op);
            return op;
        }
        public static bool UnloadScene(string sceneName) { Engine.Unload(sceneName); return true; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
