/*
 * Hosts Lua-driven themes as a sub-scene. Preload asks a Lua table for the sub-themes of the
 * current main scene, registers them and polls their readiness checks each frame until all pass.
 * The static theme name, set by SetLuaThemeName, is shared by every instance and selects which
 * theme OnSceneEnabled shows. OnSceneDisabled hides that theme and clears the name, so each show
 * needs a fresh SetLuaThemeName call first. Destroying the sub-scene removes every sub-theme
 * listed during preload.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Debug = UnityEngine.Debug;
using LuaInterface;
using Game.Utility;

namespace Game.Scene
{
	/// <summary>
	/// 采用lua的子场景
	/// </summary>
	public class SubSceneLua : SceneBase
    {
  
        /// <summary>
        /// This field is static, so one name is shared by all SubSceneLua instances. string.Empty
        /// means no theme has been requested.
        /// </summary>
        private static string _themeName = string.Empty;
        private object[] _loadedSubTheme;
        #region SceneBase

        #region life cycle

		protected override void OnSceneAwake()
        {
            SceneName = LuaCommandSubSceneName;
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
			// Three conditions must all hold before the theme is shown: preload is done, the
			// current main scene has reached full Progress, and a theme name is set.
			if (IsPreloading || SingletonBase<SceneManager>.Instance.CurScene.Progress < 1 || _themeName == string.Empty)
            {
				//等待预加载完, 等待主场景加载完, 等待下达指令
                return;
            }

            ProjLuaCalls.LuaShowTheme(_themeName);
            // Passes the Lua should_hide_main_panel answer for the current theme to the main
            // scene's SetPanelActive handler, using Unity's SendMessage.
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("SetPanelActive", ShouldHideMainScenePanel());
        }

        protected override void OnSceneDisabled()
        {
			if (IsPreloading || _themeName == string.Empty)
            {
                return;
            }

            ProjLuaCalls.LuaHideTheme(_themeName);
            // Clearing the name means a later enable shows nothing until SetLuaThemeName is called
            // again.
            _themeName = string.Empty;
        }

        protected override void OnSceneDestroy()
        {
            if (_loadedSubTheme != null)
            {
                for(int i = 0; i < _loadedSubTheme.Length; ++i)
                {
                    string themeName = _loadedSubTheme[i].ToString();
                    ProjLuaCalls.RemoveLuaSubTheme(themeName);
                }
            }
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SceneName = LuaCommandSubSceneName;
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            object[] res = HLUA.CallMethod("ZENROTOR/consts/CsSceneOwnLuaThemeDefine.lua", "CsSceneOwnLuaThemeDefine", "get_subthemes", SingletonBase<SceneManager>.Instance.CurScene.SceneName);
            LuaTable luatable = GlobalFunc.AryObjtoT<LuaTable>(res);
            // A null Lua result becomes an empty array, so the polling loop below finishes after a
            // single frame.
            _loadedSubTheme = luatable != null ? luatable.ToArray() : new object[] { };

            bool finish = false;
            while (false == finish)
            {
                finish = true;
               
                for(int i = 0; i < _loadedSubTheme.Length; ++i)
                {
                    // AddLuaSubTheme is called for every sub-theme on every pass. A null check
                    // function counts as ready.
                    LuaFunction checkFunc = ProjLuaCalls.AddLuaSubTheme(_loadedSubTheme[i].ToString() );
                    if (checkFunc != null)
                    {
                        // Because && short-circuits, once one check returns false the remaining
                        // check functions are not called in that pass. For example, with three
                        // sub-themes and the first not ready, the other two are checked on the
                        // next frame.
                        finish = finish && GlobalFunc.AryObjtoT<bool>(checkFunc.Call());
                    }
                }
                yield return null;
            }

            SetActive(false);
            IsPreloading = false;
            Progress = 1;

            yield break;
        }

        #endregion

        #endregion

        #region function

        private bool ShouldHideMainScenePanel()
        {
            object[] retVal = HLUA.CallMethod("ZENROTOR/consts/CsSceneOwnLuaThemeDefine.lua", "CsSceneOwnLuaThemeDefine", "should_hide_main_panel", _themeName);
            bool info = GlobalFunc.AryObjtoT<bool>(retVal);
            return info;
        }

        public static void SetLuaThemeName(string themeName)
        {
            _themeName = themeName;
        }

        public static string GetLuaThemeName()
        {
            return _themeName;
        }

        #endregion
    } // class
} // namespace
