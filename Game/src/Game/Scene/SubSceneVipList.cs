/*
 * Opens the VIP list, whose panel lives on SceneGlobal and is not loaded by this sub-scene.
 * Preload completes at once. Each enable logs the VIP-button trace point, plays the click sound
 * and shows the shared panel, and disable hides it.
 */
using UnityEngine;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Form.Table;
using Game.Core.Util;
using Game.Utility;
using Debug = UnityEngine.Debug;

namespace Game.Scene
{
    public class SubSceneVipList : SceneBase
    {
        #region SceneBase

        #region life cycle

        protected override void OnSceneAwake()
        {
            SceneName = "viplist";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            //打点：VIP按钮点击
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_VIP_BTN);
            // The click sound plays on every enable, whatever caused the enable.
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            SingletonBase<SceneGlobal>.Instance.PanelVipList.Show();
        }

        protected override void OnSceneDisabled()
        {
            SingletonBase<SceneGlobal>.Instance.PanelVipList.Hide();
        }

        protected override void OnSceneDestroy()
        {
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SetActive(false);
            Progress = 1;
            // With nothing to load, Progress becomes 1 and IsPreloading clears in the same call.
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
