/*
 * Applies the server's game-platform lobby and mahjong notices to the shared PlayerGamePlatform
 * object of PlayerData. The lobby command deserializes its JSON as a map from platform name to a
 * value list, feeds each pair to SetupPlatformInfo and then raises a done or updated event. The
 * mahjong command only flips the in-game flag. Both build methods pop the command from uint32 slot
 * 0 and the text from string slot 0, and both handlers log commands they don't know.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player.GamePlatform;
    using TitanUtil;

    /// <summary>
    /// Platform-lobby command: uint32[0] = GamePlatformLobbyRpcCmdEnum, string[0] = JSON object
    /// {"platform": [status, racing, jackpot, money limit, item limit], ...}.
    /// </summary>
    public class PlayerGamePlatformLobbyClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class PlayerGamePlatformLobbyClientCmd : PlayerGamePlatformLobbyClientCmdRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            PlayerGamePlatform platform = SingletonBase<PlayerData>.Instance.GamePlatform;
            // An empty string skips deserialization and leaves infos null, so the event below is
            // still raised with no platform changed.
            var infos = string.IsNullOrEmpty(p2) ? null : JsonConvert.DeserializeObject<Dictionary<string, List<object>>>(p2);
            switch ((GamePlatformLobbyRpcCmdEnum)p1)
            {
                case GamePlatformLobbyRpcCmdEnum.GamePlatformInfo:
                case GamePlatformLobbyRpcCmdEnum.RefreshGamePlatform:
                case GamePlatformLobbyRpcCmdEnum.JackpotInfo:
                    if (infos != null)
                    {
                        foreach (var kv in infos)
                        {
                            // Platforms are applied one key at a time; a platform absent from the
                            // JSON keeps whatever it had before.
                            platform.SetupPlatformInfo(kv.Key, kv.Value);
                        }
                    }
                    // The first full info (GamePlatformInfo) reports the deploy as done, while
                    // refresh and jackpot both report an update.
                    platform.Event.Dispatch(p1 == (uint)GamePlatformLobbyRpcCmdEnum.GamePlatformInfo
                        ? GamePlatformEventType.DeployPlatformInfoDone
                        : GamePlatformEventType.UpdatePlatformInfo, new GamePlatformEvent());
                    break;
                default:
                    Log.Warn("PlayerGamePlatformLobbyClientCmd: no process for cmd {0}: {1}", p1, p2);
                    break;
            }
        }
    }

    /// <summary>
    /// Mahjong-platform command: uint32[0] = GamePlatformMahjongCmdEnum (33 entered a game, 34
    /// left it), string[0] = details.
    /// </summary>
    public class PlayerGamePlatformMahjongClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class PlayerGamePlatformMahjongClientCmd : PlayerGamePlatformMahjongClientCmdRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            PlayerGamePlatform platform = SingletonBase<PlayerData>.Instance.GamePlatform;
            switch ((GamePlatformMahjongCmdEnum)p1)
            {
                case GamePlatformMahjongCmdEnum.EnterInGame:
                    // The flag is stored as 1 or 0 and stays as last set until the other command
                    // arrives; p2 is read only for the log line.
                    platform.IsPlayGame = 1;
                    break;
                case GamePlatformMahjongCmdEnum.LeftInGame:
                    platform.IsPlayGame = 0;
                    break;
                default:
                    Log.Warn("PlayerGamePlatformMahjongClientCmd: no process for cmd {0}: {1}", p1, p2);
                    break;
            }
        }
    }
}
