using Game.Scene;

namespace Game.Login
{
    /// <summary>
    /// The main scenes LoginManager switches to, by their scene names.
    /// </summary>
    public static class SceneDefine
    {
        public const string SCENE_INIT = SceneNameDefine.MAIN_SCENE_INIT;
        public const string SCENE_PRELOGIN = SceneNameDefine.MAIN_SCENE_PRELOGIN;
        public const string SCENE_LOGIN = SceneNameDefine.MAIN_SCENE_LOGIN;
        public const string SCENE_LOBBY = SceneNameDefine.MAIN_SCENE_LOBBY;
        public const string SCENE_PLATFORM_LOBBY = SceneNameDefine.MAIN_SCENE_PLATFORM_LOBBY;
        public const string SCENE_PLAY = SceneNameDefine.MAIN_SCENE_PLAY;
    }
}
