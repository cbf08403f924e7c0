// Stand-in for Unity's SceneManager and Scene: scenes are built by builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loading a scene destroys every object not kept by DontDestroyOnLoad and runs builders[name]
    /// (Awake/OnEnable deferred until it returns); inside a frame this happens at the frame's end.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Scene builders by scene name (stand-in only; the host fills it).</summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void LoadScene(string _sceneName)
        {
            Engine.RequestScene(_sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string _sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(_sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}
