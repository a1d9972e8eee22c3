// Stand-in for Unity's SceneManager and Scene (the host's scene builder makes the scenes).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool isLoaded { get { return !string.IsNullOrEmpty(name) && name == Engine.activeScene; } }

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in Engine.Live())
                if (go.transform.parent == null && go.sceneName == name) roots.Add(go);
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        // At the end of the frame the old scene goes (except DontDestroyOnLoad objects) and the new one is built.
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static Scene GetSceneByName(string name) { return new Scene(name == Engine.activeScene ? name : null); }
    }
}
