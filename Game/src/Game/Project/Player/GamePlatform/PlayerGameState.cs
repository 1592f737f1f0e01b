/*
 * Keeps the player's current game platform and play flag in the Lua PlayerScene script, reading
 * and writing them through HLUA calls, and caches per-platform settings parsed from string keys
 * and object lists in a dictionary keyed by platform number. The constructor already calls into
 * that script by setting Platform to 1 and IsPlayGame to 0. SetupPlatformInfo fills the cache,
 * GetPlatformInfo and GetPlatformType read it, and an event dispatcher with a parameter-carrying
 * event type is exposed for listeners.
 */
using System;
using System.Collections.Generic;
using Game.Core.Event;
using Game.Utility;
using Game.Core.Util;

namespace Game.Project.Player.GamePlatform {

    public sealed class PlayerGamePlatform {
        
        Dictionary<uint, PlatformInfo> _platform_dic;

        public PlayerGamePlatform() {

            Platform = 1;
            IsPlayGame = 0;

            _platform_dic = new Dictionary<uint, PlatformInfo>();

            Event = new EventDispatcher<GamePlatformEvent>();
        }

        /// <summary>
        /// Created once in the constructor; the private setter keeps the reference fixed for
        /// outside callers.
        /// </summary>
        public EventDispatcher<GamePlatformEvent> Event { get; private set; }

        uint GetGamePlatformType (string name) {
            // The key must be a decimal number, e.g. "3" gives 3; non-numeric text throws
            // FormatException and a negative or too-large value throws OverflowException.
            return Convert.ToUInt32(name);
        }

        public uint Platform {
            get {
                object[] results = HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "get_now_platform");
                // The Lua result arrives as a double, which Convert.ToUInt32 rounds to the nearest
                // integer (ties to even, so 2.5 gives 2) and rejects if negative.
                double tmp = results.AryObjtoT<double>(0);
                return Convert.ToUInt32(tmp);
            }

            set {
                HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "set_now_platform", value);
            }
        }

        public uint IsPlayGame {
            get {
                object[] results = HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "get_is_play_game");
                double tmp = results.AryObjtoT<double>(0);
                return Convert.ToUInt32(tmp);
            }

            set {

                HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "set_is_play_game", value);
            }
        }

        /// <summary>
        /// A plain C# value, not stored in the Lua script like Platform and IsPlayGame.
        /// </summary>
        public uint SwitchSubscene { get; set; }

        public void SwitchingGamePlatform (uint game_platform) {
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "switch_game_platform", game_platform);
        }
        public void SwitchingGamePlatform (GamePlatformEnum game_platform) {
            // The enum is cast to its numeric value, so both overloads send the same number to
            // Lua.
            SwitchingGamePlatform((uint)game_platform);
        }

        // 設置平台資訊
        public void SetupPlatformInfo (string key, List<object> list) {

            uint platform = GetGamePlatformType(key);

            // For a new key an all-zero entry is stored first, so if parsing the list then throws,
            // that zero entry stays in the cache.
            if (!_platform_dic.ContainsKey(platform)) {
                _platform_dic[platform] = new PlatformInfo(0, 0, 0, 0, 0);
            }

            // The list needs five entries in the order status, racing, jackpot, money limit, item
            // limit; a shorter list throws before the dictionary entry is overwritten.
            uint status = Convert.ToUInt32(list[0]);
            uint racing = Convert.ToUInt32(list[1]);
            uint jp = Convert.ToUInt32(list[2]);
            long moneyLimit = Convert.ToInt64(list[3]);
            uint isItemLimit = Convert.ToUInt32(list[4]);

            uint tmp_status = (_platform_dic[platform].status != status) ? status : _platform_dic[platform].status;
            uint tmp_racing = (_platform_dic[platform].racing != racing) ? racing : _platform_dic[platform].racing;
            uint tmp_jp = (_platform_dic[platform].jp != jp) ? jp : _platform_dic[platform].jp;
                                            
            PlatformInfo info = new PlatformInfo(tmp_status, tmp_racing, tmp_jp, moneyLimit, isItemLimit);

            _platform_dic[platform] = info;
        }

        public PlatformInfo GetPlatformInfo (uint platform) {

            if (!_platform_dic.ContainsKey(platform)) {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "platform({0}) not exist", platform);
                // The returned default instance is not added to the cache.
                return new PlatformInfo();
            }

            return _platform_dic[platform];
        }

        public List<uint> GetPlatformType () {
            // Returns a copy of the keys, so changing the list does not change the cache; no
            // sorting is applied.
            return new List<uint>(_platform_dic.Keys);
        }        
    }

    public class GamePlatformEvent : EventBase {
        public GamePlatformEvent() {
        }

        public GamePlatformEvent(params object[] list) {
            // The parameterless constructor leaves paramsList null.
            this.paramsList = list;
        }

        public object[] paramsList { get; private set; }
        
    }

}
