/*
 * Opens or hides the web-view panel for a given address, playing the UI sound on open.
 */
using System;
using Game.Core.Common;
using Game.Core.Scene;
using TitanUtil;
using Game.Project.Player;
using Game.Core.Util;

namespace Game.Project.Global.Popup
{
    public class WebView
    {
        private SceneGlobal _sceneGlobal;

        public WebView(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        /// <summary>
        /// 顯示網頁
        /// </summary>
        public void Show(string url, Action btnCb = null)
        {
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            // btnCb is handed to the panel unchanged and may be null.
            _sceneGlobal.PanelWebView.Show(url,btnCb);
        }

        public void Hide()
        {
            _sceneGlobal.PanelWebView.Hide();
        }

    }
}
