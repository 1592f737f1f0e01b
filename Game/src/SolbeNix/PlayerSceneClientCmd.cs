namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Project;
    using TitanUtil;

    /// <summary>
    /// Scene command from the server (sint32[0] = SceneRpcCmd, sint32[1] = platform, string[0] =
    /// is-play-game flag, string[1] = extra JSON): entering a scene or a game platform sets the
    /// player's platform and starts the download of that platform's loading scene.
    /// </summary>
    public sealed class PlayerSceneClientCmd : PlayerSceneClientCmdRT
    {
        protected override void Invoke(int p1, int p2, string p3, string p4)
        {
            switch ((SceneRpcCmd)p1)
            {
                case SceneRpcCmd.SceneEntryEnterCmd:
                case SceneRpcCmd.GamePlatformEnterRply:
                case SceneRpcCmd.GamePlatformSwitchingRply:
                    var platform = SingletonBase<PlayerData>.Instance.GamePlatform;
                    uint isPlayGame;
                    platform.Platform = (uint)p2;
                    platform.IsPlayGame = uint.TryParse(p3, out isPlayGame) ? isPlayGame : 0u;
                    SingletonBase<SceneGlobal>.Instance.Event.Dispatch(SceneGlobalEventType.DOWNLOAD_LOADINGSCENE_AB, new SceneGlobalEvent(p2));
                    break;
                default:
                    Log.Warn("PlayerSceneClientCmd: no process for cmd {0} ({1}, {2}, {3})", p1, p2, p3, p4);
                    break;
            }
        }
    }
}
