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
        public bool IsValid() { return _name != null; }
        public override int GetHashCode() { return _index; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o)._name == _name; }
        public static bool operator ==(Scene a, Scene b) { return a._name == b._name; }
        public static bool operator !=(Scene a, Scene b) { return a._name != b._name; }
    }

    public static class SceneManager
    {

        public static Scene GetActiveScene() { return new Scene { _index = Host.ActiveSceneIndex, _name = Host.ActiveSceneName }; }

        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(Host.SceneName(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Host.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.RequestScene(Host.SceneName(sceneBuildIndex)); }
    }
}
