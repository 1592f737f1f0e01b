/*
 * Drives the derby settlement sub-scene. Preloading loads the panel_derby_settle panel under the
 * UI centre anchor, and enabling or disabling the sub-scene then shows or hides that panel.
 * OnScenePreload starts LoadAsset, which runs LoadPanel through a CoroutineAggregator and copies
 * the aggregator's progress into Progress each frame. It then waits for the panel's IsReady,
 * deactivates the sub-scene and clears IsPreloading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Utility;
using Game.Core.Gui;

namespace Game.Scene.SubScene
{
    public class SubSceneDerbySettle : SceneBase
    {
        //配置
        public Transform _anchorCenter;
        [SerializeField]
        private Gui.Panel.PanelDerbySettle _panelsettle;
        #region SubScene

        protected override void OnSceneAwake()
        {
            SceneName = "derbySettle";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelsettle != null)
            {
                _panelsettle.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            if (_panelsettle != null)
            {
                _panelsettle.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SceneName = "derbySettle";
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
                // When the anchor was not assigned in the inspector, it is found relative to this
                // transform, and the panel is parented under whatever this returns.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            CoroutineAggregator aggregator = new CoroutineAggregator();
            //UI
            aggregator.AddCoroutine(LoadPanel());
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }
            // LoadPanel leaves _panelsettle null when the request reports an error. In that case
            // the coroutine ends here without calling SetActive(false) or clearing IsPreloading.
            if (_panelsettle == null) yield break;
            while (false == _panelsettle.IsReady)
            {
                yield return null;
            }

            Progress = aggregator.Progress;

            // SetActive(false) runs while IsPreloading is still true, and the flag is cleared only
            // as the last step.
            SetActive(false);
            IsPreloading = false;
        }
        IEnumerator LoadPanel()
        {
            LoadPanelRequest req = PanelManager.Instance.LoadPanel("panel_derby_settle", _anchorCenter);
            while (false == req.IsDone)
                yield return null;
            if (req.Error != null)
            {
                Debug.LogError(req.Error.ToString());
                yield break;
            }
            // The as-cast gives null if the loaded panel is not a PanelDerbySettle, and LoadAsset
            // then stops exactly as it does for a failed load.
            _panelsettle = req.Panel as Gui.Panel.PanelDerbySettle;
        }
        #endregion
    }
}
