/*
 * Shows the VIP certificate panel as a sub-scene. Preload sets Progress to 1 before loading, loads
 * panel_vip_certificate through a CoroutineAggregator and waits for the panel's IsReady. It then
 * deactivates the sub-scene and clears IsPreloading. Enabling shows the panel, and disabling
 * outside preload hides it.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Utility;

namespace Game.Scene
{
    /// <summary>
    /// 导航面板——vip certificate
    /// </summary>
    public class SubSceneVipCertificate : SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Gui.Panel.PanelVipCertificate _panelVipCertificate;

        #region SceneBase

        #region life cycle

        protected override void OnSceneAwake()
        {
            // The same name is set again in OnScenePreload.
            SceneName = "VipCertificate";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelVipCertificate != null)
            {
                _panelVipCertificate.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // LoadAsset deactivates the sub-scene before clearing IsPreloading, and this return
            // keeps that step from hiding the new panel.
            if (IsPreloading)
            {
                return;
            }

            if (_panelVipCertificate != null)
            {
                _panelVipCertificate.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SceneName = "VipCertificate";
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            if (null == _anchorCenter)
            {
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            // Progress is marked complete up front, and the load loop below never changes it.
            // Anything reading Progress therefore sees 1 before the panel exists.
            Progress = 1;

            CoroutineAggregator aggregator = new CoroutineAggregator();

            //UI
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_vip_certificate", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            _panelVipCertificate = PanelManager.Instance.GetPanel<Gui.Panel.PanelVipCertificate>("panel_vip_certificate");
            // Polls once per frame until the panel reports ready, and relies on the lookup above
            // having found the panel.
            while (false == _panelVipCertificate.IsReady)
            {
                yield return null;
            }

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
