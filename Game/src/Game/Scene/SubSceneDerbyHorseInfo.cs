/*
 * Manages the derby horse-info sub-scene. Preloading loads and activates panel_derby_horseinfo
 * through PanelManager, fetches it by name and waits until it reports IsReady, then deactivates
 * the sub-scene and clears IsPreloading. Each enable sends a derby server command requesting horse
 * data and history before showing the panel, and each disable outside preload hides it. ShowScene
 * and HideScene toggle the panel's visibility by scale rather than by activation.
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
    /// 导航面板——derby-horseinfo
    /// </summary>
    public class SubSceneDerbyHorseInfo : SceneBase
    {
        //配置
        public Transform _anchorCenter;
        [SerializeField]
        private Gui.Panel.PanelDerbyHorseInfo _panelHorseInfo;
        #region SceneBase

        #region life cycle

        protected override void OnSceneAwake()
        {
            SceneName = "derbyHorseInfo";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            // The request goes out on every enable, even while the panel is still null, and it is
            // sent before the panel is shown.
            RpcImplement.RpcSender.DerbyServerCmd(Project.Player.DerbyRpcCmdDefine.RequestHorseDataAndHistory, string.Empty);
            if (_panelHorseInfo != null)
            {
                _panelHorseInfo.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // LoadAsset calls SetActive(false) while IsPreloading is still true. If that reaches
            // this handler, the guard keeps the freshly loaded panel from receiving Hide.
            if (IsPreloading)
            {
                return;
            }

            if (_panelHorseInfo != null)
            {
                _panelHorseInfo.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

       

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SceneName = "derbyHorseInfo";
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
       
            CoroutineAggregator aggregator = new CoroutineAggregator();

            //UI
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanelAndActive("panel_derby_horseinfo", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // The lookup uses the same key that was passed to LoadPanelAndActive, and the IsReady
            // loop below assumes it returns the panel.
            _panelHorseInfo = PanelManager.Instance.GetPanel<Gui.Panel.PanelDerbyHorseInfo>("panel_derby_horseinfo");
            while (false == _panelHorseInfo.IsReady)
            {
                yield return null;
            }

            Progress = aggregator.Progress;

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
        /// <summary>
        /// Scaling to Vector3.one or Vector3.zero shows or hides the panel without changing its
        /// active state, so its components keep running while it is invisible.
        /// </summary>
        public void ShowScene() {
            if (_panelHorseInfo != null)
            {
                _panelHorseInfo.transform.localScale = Vector3.one;
            }
        }
        public void HideScene()
        {
            if (_panelHorseInfo != null)
            {
                _panelHorseInfo.transform.localScale = Vector3.zero;
            }
        }
    } // class
} // namespace
