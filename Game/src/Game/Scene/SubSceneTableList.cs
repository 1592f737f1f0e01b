/*
 * Shows the table list as a sub-scene. Preload loads Panel_tableList through a
 * CoroutineAggregator, copies the aggregator's progress each frame and waits for the panel's
 * IsReady. It then deactivates the sub-scene and clears IsPreloading. Enabling activates the panel
 * together with the shared title bar, and disabling outside preload deactivates both.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Utility;
using Debug = UnityEngine.Debug;

namespace Game.Scene
{
    public class SubSceneTableList : SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Gui.Panel.PanelTableList _panelTableList;

        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            SceneName = "tableList";
        }

        protected override void OnSceneAwake()
        {
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelTableList != null)
            {
                _panelTableList.SetActive(true);
                // The title bar belongs to SceneGlobal, so showing it here affects every screen
                // that uses it until the matching Hide in OnSceneDisabled.
                SceneGlobal.Instance.PanelTitle.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // Deactivation at the end of LoadAsset happens while IsPreloading is still true, and
            // returning here keeps that step from hiding the shared title bar.
            if (IsPreloading)
            {
                return;
            }
            if (_panelTableList != null)
            {
                _panelTableList.SetActive(false);
                SceneGlobal.Instance.PanelTitle.Hide(true);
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
            SceneName = "tableList";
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
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("Panel_tableList", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }

            // This key, including its capital P, must match the one passed to LoadPanel above for
            // the lookup to find the panel.
            _panelTableList =  PanelManager.Instance.GetPanel<Gui.Panel.PanelTableList>("Panel_tableList");
            while (false == _panelTableList.IsReady)
            {
                yield return null;
            }

            // Progress is recorded once more after the ready wait, so the final aggregator value
            // is reported.
            Progress = aggregator.Progress;

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
