/*
 * Filters log output by category key, using a key list that can be changed at runtime from console
 * commands and partly persisted in PlayerPrefs as a comma-separated string. Init loads the saved
 * keys once into the in-memory list. InputCmd then enables or disables keys in memory, saves or
 * removes them in PlayerPrefs, or toggles showing everything. Debug and Warn print only when
 * everything is shown or their key is listed. Error also sends its formatted message to the server
 * before that check.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Game.RpcImplement;

namespace Game.Core.Util
{
    /// <summary>
    /// 暂时叫这个名字。
    /// 可以提供打开指定系统的Log功能，方便调试。
    /// 指字串可以通过 Console Command 打开或关闭。
    /// </summary>
    public static class DebugTracer
    {
        #region - 预定义字符 key -

        /// <summary>
        /// Category key for the tracer's own diagnostic messages, so they appear only when this key
        /// is enabled or everything is shown.
        /// </summary>
        public static string KEY_DEBUG_TRACER       = "debugtracer";

        /// <summary>
        /// 替代popup
        /// </summary>
        public static string KEY_POPUP_REPLACE      = "popup_replace";
        
        /// <summary>
        /// MARS系统
        /// </summary>
        public static string KEY_MARS               = "mars";

        /// <summary>
        /// 通用资讯
        /// </summary>
        public static string KEY_INFO               = "info";

        /// <summary>
        /// 一般日志
        /// </summary>
        public static string KEY_LOG                = "log";

        /// <summary>
        /// 所有错误类，会送server
        /// </summary>
        public static string KEY_ERROR              = "error";
                
        /// <summary>
        /// 网路断线
        /// </summary>
        public static string KEY_DISCONNECT         = "disconnect";

        /// <summary>
        /// 登入相关
        /// </summary>
        public static string KEY_LOGIN              = "login";

        /// <summary>
        /// 網路相關
        /// </summary>
        public static string KEY_NETWORK            = "network";

        /// <summary>
        /// 機碼相關
        /// </summary>
        public static string KEY_PHONE_IDENTIFY     = "phone_identify";
        
        /// <summary>
        /// TracePointer 相關
        /// </summary>
        public static string KEY_TRACEPOINTER       = "trace_pointer";

		/// <summary>
		/// Lock 相關
		/// </summary>
        public static string KEY_LOCK = "lock";

        /// <summary>
        /// Lua相关
        /// </summary>
        public static string KEY_LUA = "lua";

        /// <summary>
        /// Lua调试相关信息
        /// </summary>
        public static string KEY_LUA_DEBUG = "lua_debug";

        #endregion

        #region - Fields -


        //dictate every option is closed
        private static string PLAYERPREFS_ENABLE_KEY_POOL = "__DEBUG_TRACER_ENABLE_KEY_POOL";

        /// <summary>
        /// Upper bound that SaveKeyToPlayerPrefs applies to the stored list length plus the new
        /// key's length.
        /// </summary>
        private static int KEY_POOL_MAX_LEN = 100;

        // 默认值
        private static string DEFAULT_KEY = "____Default____";
        /// <summary>
        /// In-memory enabled keys checked by Debug, Warn and Error; it mixes keys loaded from
        /// PlayerPrefs with keys enabled only for this session.
        /// </summary>
        private static List<string> _keyList = new List<string>();

        /// <summary>
        /// Set by a saved "all" key or by the "show all" command; only the saved key survives a
        /// restart.
        /// </summary>
        private static bool _showAll = false;

        private static bool _isInit = false;


        /// <summary>
        /// Controls whether Error sends messages to the server; this check comes before the key
        /// filter, so filtered errors are still sent.
        /// </summary>
        private static bool _sendServer = true;

        #endregion

        #region - Interface -

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init ()
        {
            // Loads saved keys only once, since a second load would add duplicate entries to
            // _keyList.
            if (_isInit)
            {
                return;
            }
            _isInit = true;

            LoadPlayerPrefsKey();
        }



        private static void LoadPlayerPrefsKey()
        {
            string list = PlayerPrefs.GetString(PLAYERPREFS_ENABLE_KEY_POOL, string.Empty);
            if (string.IsNullOrEmpty(list))
            {
                PlayerPrefs.SetString(PLAYERPREFS_ENABLE_KEY_POOL, string.Empty);
            }

            Debug(KEY_DEBUG_TRACER, "load PPKeyList : " + list);
            
            // Keys are lower-cased to match InputCmd, which lower-cases its whole input. An empty
            // stored string still splits into one empty entry, so _keyList gains an empty key.
            string[] keys = list.Split(',');
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i].ToLower();
                // "all" is kept in the list as well as turning on _showAll.
                if (key.Equals("all"))
                {
                    _showAll = true;
                }
                _keyList.Add(key);
            }

        }

        private static void SaveKeyToPlayerPrefs(string key)
        {
            // Commas separate stored keys, so a key containing one would later split into several
            // keys.
            if (key.Contains(","))
            {
                Warn(KEY_DEBUG_TRACER, "save key fail(1)! key can't contain ',' !!! key=" + key);
                return;
            }

            string list = PlayerPrefs.GetString(PLAYERPREFS_ENABLE_KEY_POOL, string.Empty);
            // The separator is not counted in this check. A 95-character list with a 6-character
            // key gives 101 and is rejected, while a 5-character key gives 100 and is stored.
            if (list.Length + key.Length > KEY_POOL_MAX_LEN)
            {
                Warn(KEY_DEBUG_TRACER, "save key fail(2)! reach limit key length. key=" + key);
                return;
            }

            // Duplicates are checked against the stored list, not _keyList, so a key enabled only
            // in memory can still be saved.
            List<string> kList = new List<string>(list.Split(','));
            if (kList.Contains(key))
            {
                Warn(KEY_DEBUG_TRACER, "save key fail(3)! duplicate key(" + key +")");
                return;
            }

            // The key takes effect in memory at once, as well as being stored for later Init
            // calls.
            EnableKey(key);
            
            if (!string.IsNullOrEmpty(list))
            {
                list += (",");
            }

            list += key;
            PlayerPrefs.SetString(PLAYERPREFS_ENABLE_KEY_POOL, list);
            ShowPPKeyList();
        }

        private static void RemoveKeyFromPlayerPrefs(string key)
        {
            if (key.Contains(","))
            {
                Warn(KEY_DEBUG_TRACER, "remove key fail(1)! key can't contain ',' !!! key=" + key);
                return;
            }

            // The key must be enabled in memory as well as stored, so a key saved in PlayerPrefs
            // but disabled this session is refused.
            if (!_keyList.Contains(key))
            {
                Warn(KEY_DEBUG_TRACER, "remove key fail(1)! no this key(" + key +")");
                return;
            }

            string list = PlayerPrefs.GetString(PLAYERPREFS_ENABLE_KEY_POOL, string.Empty);

            List<string> kList = new List<string>(list.Split(','));
            if (!kList.Contains(key))
            {
                Warn(KEY_DEBUG_TRACER, "remove key fail(3)! no this key(" + key + ")");
                return;
            }
            // Wrapping both in commas matches whole keys only. Because the padded list has one
            // extra leading comma, the found index equals the key's position in the unpadded list;
            // for example, list "a,bb,c" with key "bb" gives 2.
            int index = ("," + list + ",").IndexOf("," + key + ",");
            if (index == -1)
            {
                Warn(KEY_DEBUG_TRACER, "remove key fail(2)! no this key(" + key + ")");
                return;
            }
            
            DisableKey(key);
            // Removes the key together with one adjacent comma. If the key is not first, the
            // preceding comma goes: "bb" from "a,bb,c" removes index 1, length 3, leaving "a,c".
            // If it is first, the following comma goes: "a" leaves "bb,c". If it is the only key,
            // no comma is removed.
            int removeIndex = index;
            int removeLength = key.Length;
            if (removeIndex != 0)
            {
                removeIndex--;
                removeLength++;
            }
            else if(key.Length != list.Length)
            {
                removeLength++;
            }

            string result = list.Remove(removeIndex, removeLength);
            PlayerPrefs.SetString(PLAYERPREFS_ENABLE_KEY_POOL, result);
            ShowPPKeyList();
        }


        /// <summary>
        /// Changes only the in-memory list, so the key lasts until restart unless it is also saved.
        /// </summary>
        private static void EnableKey(string key)
        {
            if (key.Contains(","))
            {
                Warn(KEY_DEBUG_TRACER, "key can't contain ',' !!! key=" + key);
                return;
            }

            ShowKeyList("before");
            if (!_keyList.Contains(key))
            {
                _keyList.Add(key);
            }
            ShowKeyList("after");
        }


        private static void DisableKey(string key)
        {
            if (key.Contains(","))
            {
                Warn(KEY_DEBUG_TRACER, "key can't contain ',' !!! key=" + key);
                return;
            }

            ShowKeyList("before");
            if (_keyList.Contains(key))
            {
                _keyList.Remove(key);
            }
            ShowKeyList("after");
        }

        private static bool ShowAll
        {
            get { return _showAll; }
            set { _showAll = value; }
        }

		/// <summary>
		/// Error會送伺服器
		/// </summary>
        public static bool SendServer
        {
            get { return _sendServer; }
            set { _sendServer = value; }
        }

        #endregion

        /// <summary>
        /// Writes through Debug under KEY_DEBUG_TRACER and also directly to TitanUtil.Log, so the
        /// stored list is printed even when the tracer key is disabled.
        /// </summary>
        private static void ShowPPKeyList(string logMsg=null)
        {
            if (logMsg != null)
            {
                Debug(KEY_DEBUG_TRACER, logMsg);
            }
            string PPlist = PlayerPrefs.GetString(PLAYERPREFS_ENABLE_KEY_POOL, string.Empty);

            Debug(KEY_DEBUG_TRACER, "====== show : " + PPlist);
            TitanUtil.Log.Debug("DebugTracer.PPKeyList:\n" + PPlist);
        }

        /// <summary>
        /// Like ShowPPKeyList, also logs directly to TitanUtil.Log so the numbered list is visible
        /// regardless of the key filter.
        /// </summary>
        private static void ShowKeyList(string logMsg = null)
        {
            if (logMsg != null)
            {
                Debug(KEY_DEBUG_TRACER, logMsg);
            }

            string KList = string.Empty;
            for (int i = 0; i < _keyList.Count; i++)
            {
                if (i != 0)
                {
                    KList += ("\n");
                }
                KList += ("[" + i + "]: " + _keyList[i]);
            }

            Debug(KEY_DEBUG_TRACER, "====== show : " + KList);
            TitanUtil.Log.Debug("DebugTracer.KeyList:\n" + KList);
        }

        /// <summary>
        /// 使用 Console Command 输入的指令
        /// </summary>
        public static string InputCmd(string input)
        {
            // The whole input is lower-cased, so key parameters given to enable, disable, save and
            // remove are lower-case too.
            string cmd = input.ToLower();
            string param = string.Empty;

            // These cache values are read on every call, whatever the command; only the "a"
            // command prints them.
            long maxDT = UnityEngine.Caching.maximumAvailableDiskSpace;
            long spaceOccupied = UnityEngine.Caching.spaceOccupied;
            int expireDelay = UnityEngine.Caching.expirationDelay;
            bool isReady = UnityEngine.Caching.ready;

            if (cmd.Equals("a"))
            {
                NGUIDebug.Log("Caching.maximumAvailableDiskSpace " + maxDT);
                NGUIDebug.Log("Caching.spaceOccupied " + spaceOccupied);
                NGUIDebug.Log("Caching.expirationDelay " + expireDelay);
                NGUIDebug.Log("Caching.ready " + isReady);

                TitanUtil.Log.Warn("Caching.maximumAvailableDiskSpace " + maxDT);
                TitanUtil.Log.Warn("Caching.spaceOccupied " + spaceOccupied);
                TitanUtil.Log.Warn("Caching.expirationDelay " + expireDelay);
                TitanUtil.Log.Warn("Caching.ready " + isReady);

            }
            else if (cmd.Equals("b"))
            {
                UnityEngine.Caching.CleanCache();
                TitanUtil.Log.Warn("Caching.CleanCache()");

            }
            else if (cmd.Equals("show all"))
            {
                ShowAll = true;
            }
            else if (cmd.Equals("hide all"))
            {
                ShowAll = false;
            }
            else if (cmd.Equals("show ppkeylist"))
            {
                ShowPPKeyList();
            }
            else if (cmd.Equals("show keylist"))
            {
                ShowKeyList();
            }
            else if (cmd.Equals("show default"))
            {
                EnableKey(DEFAULT_KEY);
            }
            else if (cmd.Equals("hide default"))
            {
                DisableKey(DEFAULT_KEY);
            }
            else if (cmd.StartsWith("enable "))
            {
                //show param
                param = cmd.Substring(7);
                // param is the text after "enable ", which is 7 characters including the space;
                // the other prefix branches cut their own prefix lengths the same way.
                EnableKey(param);
            }
            else if (cmd.StartsWith("disable "))
            {
                //show param
                param = cmd.Substring(8);
                DisableKey(param);
            }
            else if (cmd.StartsWith("save "))
            {
                param = cmd.Substring(5);
                SaveKeyToPlayerPrefs(param);
            }
            else if (cmd.StartsWith("remove "))
            {
                param = cmd.Substring(7);
                RemoveKeyFromPlayerPrefs(param);
            }
            else if (cmd.Equals("help"))
            {
                Debug(KEY_DEBUG_TRACER, "cmd list : show all, hide all, show default, hide default, enable, disable, save, remove, help");
            }

            // Always returns null, whichever command was handled.
            return null;
        }



        #region - Log interface -
        
        public static void Debug(string fmt, params object[] args)
        {
            // Messages without a key fall under the default key, which "show default" and "hide
            // default" toggle.
            Debug(DEFAULT_KEY, fmt, args);
        }

        public static void Debug(string key, string fmt, params object[] args)
        {
            // The message is dropped unless everything is shown or the key is enabled.
            if (!ShowAll
                && !_keyList.Contains(key))
            {
                return;
            }
            TitanUtil.Log.Debug(fmt, args);
        }

        public static void Warn(string fmt, params object[] args)
        {
            Warn(DEFAULT_KEY, fmt, args);
        }

        public static void Warn(string key, string fmt, params object[] args)
        {
            if (!ShowAll
                && !_keyList.Contains(key))
            {
                return;
            }
            TitanUtil.Log.Warn(fmt, args);
        }

        public static void Error(string fmt, params object[] args)
        {
            Error(DEFAULT_KEY, fmt, args);
        }

        public static void Error(string key, string fmt, params object[] args)
        {
            // Formatting is skipped when there are no args, so a message containing braces is sent
            // unchanged.
            string msg = (args == null || args.Length == 0) ? fmt : string.Format(fmt, args);
            if (SendServer)
            {
                RpcSender.ClientLogMsg(msg);
            }

            if (!ShowAll
                && !_keyList.Contains(key))
            {
                return;
            }
            TitanUtil.Log.Error(fmt, args);
        }

        #endregion
    }

}
