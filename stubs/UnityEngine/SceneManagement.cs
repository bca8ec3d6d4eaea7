// Stand-in for UnityEngine.SceneManagement: scenes are built by the Player's scene builders; a load
// or unload takes effect at the end of the frame, as in Unity.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public bool isLoaded => data != null && Engine.scenes.Contains(data);
        public bool IsValid() => isLoaded;
        /// <summary>
        /// A scene that is not loaded gives an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.ToArray();
    }

    public static class SceneManager
    {
        internal static SceneData activeSceneData => Engine.scenes.FirstOrDefault();

        public static Scene GetActiveScene() => new Scene(activeSceneData);

        public static Scene GetSceneByName(string name) => new Scene(Engine.scenes.FirstOrDefault(s => s.name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) =>
            Engine.endOfFrame.Add(() => Engine.LoadNow(sceneName, mode == LoadSceneMode.Additive));

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.endOfFrame.Add(() =>
            {
                var scene = Engine.scenes.FirstOrDefault(s => s.name == sceneName);
                if (scene != null) Engine.UnloadNow(scene);
                op.isDone = true;
            });
            return op;
        }
    }
}
