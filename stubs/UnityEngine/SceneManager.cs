// Stand-in for UnityEngine (not Unity): scenes come from Host.RegisterScene; loads happen on the next Host.Step.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int _index;
        internal string _name;
        public string name { get { return _name; } }
        public int buildIndex { get { return _index; } }
        public string path { get { return "Assets/Scenes/" + _name + ".unity"; } }
        public bool isLoaded { get { return _name != null && _name == Host.ActiveSceneName; } }
        public bool IsValid() { return _name != null; }
        public int rootCount { get { return System.Linq.Enumerable.Count(Host.Roots()); } }
        public GameObject[] GetRootGameObjects() { return System.Linq.Enumerable.ToArray(Host.Roots()); }
        public override int GetHashCode() { return _index; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o)._name == _name; }
        public static bool operator ==(Scene a, Scene b) { return a._name == b._name; }
        public static bool operator !=(Scene a, Scene b) { return a._name != b._name; }
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return string.IsNullOrEmpty(Host.ActiveSceneName) ? 0 : 1; } }
        public static int sceneCountInBuildSettings { get { return Host.SceneCount; } }

        public static Scene GetActiveScene() { return new Scene { _index = Host.ActiveSceneIndex, _name = Host.ActiveSceneName }; }

        public static Scene GetSceneByName(string name)
        {
            int i = Host.SceneIndex(name);
            return i < 0 ? new Scene { _index = -1 } : new Scene { _index = i, _name = name };
        }

        public static Scene GetSceneAt(int index) { return GetActiveScene(); }
        public static bool SetActiveScene(Scene scene) { return scene._name == Host.ActiveSceneName; }

        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(Host.SceneName(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Host.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.RequestScene(Host.SceneName(sceneBuildIndex)); }
    }
}
