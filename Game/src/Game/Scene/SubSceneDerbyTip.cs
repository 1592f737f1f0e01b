/*
 * Loads the derby tip panel during preload and shows or hides it as the sub-scene is enabled or
 * disabled. LoadAssets polls the PanelManager request until it is done, then polls GetPanel each
 * frame until the panel appears. Only then does it deactivate the sub-scene, report Progress as 1
 * and clear IsPreloading.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;

namespace Game.Scene
{
    public class SubSceneDerbyTip : SceneBase
    {
        public Transform _anchorCenter;
        /// <summary>
        /// Stays null until LoadAssets finds the panel, so enable and disable do nothing before
        /// preload finishes.
        /// </summary>
        private Gui.Panel.PanelDerbyTip _panelDerbyTip;

        #region SceneBase

        #region life cycle

        protected override void OnSceneAwake()
        {
            SceneName = "derbyTip";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelDerbyTip != null) {
                _panelDerbyTip.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            if (_panelDerbyTip != null)
            {
                _panelDerbyTip.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            StartCoroutine(LoadAssets());
        }

        private IEnumerator LoadAssets()
        {
            if (null == _anchorCenter) _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            LoadPanelRequest req = PanelManager.Instance.LoadPanel("panel_derby_tip", _anchorCenter);
            while (!req.IsDone) {
                yield return null;
            }
            _panelDerbyTip = PanelManager.Instance.GetPanel<Gui.Panel.PanelDerbyTip>("panel_derby_tip");
            // The lookup is retried once per frame instead of checking IsReady. If the panel never
            // registers under this key, the coroutine never ends.
            while (_panelDerbyTip == null) {
                yield return null;
                _panelDerbyTip = PanelManager.Instance.GetPanel<Gui.Panel.PanelDerbyTip>("panel_derby_tip");
            }
            SetActive(false);
            // No intermediate progress is reported, so Progress jumps straight to 1 here.
            Progress = 1f;
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
