// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene destroys every
// object not kept with DontDestroyOnLoad, makes the new scene active and raises sceneLoaded, in
// which the host puts the scene's objects; the load is done on the next frame.
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int DoneFrame;

        public bool isDone
        {
            get { return Time.frameCount >= DoneFrame; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene {name = ""};

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>
        /// The scene is named by the last part of the path ("Scenes/Limb" is "Limb").
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            foreach (var go in World.GameObjects.ToArray())
            {
                if ((object) go.transform.parent == null && !go.KeptOnLoad) World.DestroyNow(go);
            }

            _active = new Scene {name = sceneName.Substring(sceneName.LastIndexOf('/') + 1)};
            if (sceneLoaded != null) sceneLoaded(_active, LoadSceneMode.Single);
            return new AsyncOperation {DoneFrame = Time.frameCount + 1};
        }

        internal static void Reset()
        {
            _active = new Scene {name = ""};
            sceneLoaded = null;
        }
    }
}
