/*
 * Sub scene "dailyReward". Preloading loads panel_dailyReward under the center anchor, and
 * Progress follows the aggregator. After preloading, enabling and disabling the sub scene call
 * Show and Hide on that panel.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneDailyReward : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelDailyReward _panelDailyReward;

        /// <summary>
        /// Also set in OnScenePreload, so the name exists whichever runs first.
        /// </summary>
        protected override void OnPreAwakeDo()
        {
            SceneName = "dailyReward";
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
            if (_panelDailyReward != null)
            {
                _panelDailyReward.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // During preloading, disabling does not call Hide.
            if (IsPreloading) return;

            if (_panelDailyReward != null)
            {
                _panelDailyReward.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "dailyReward";

            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            if (_anchorCenter == null)
            {
                // The anchor is looked up by a relative path only when none was assigned.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }

            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();

            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_dailyReward", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                // Progress follows the aggregator while the panel loads.
                Progress = aggregator.Progress;

                yield return null;
            }

            _panelDailyReward = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelDailyReward>("panel_dailyReward");

            while (!_panelDailyReward.IsReady)
            {
                yield return null;
            }

            // Copied again once the panel reports IsReady.
            Progress = aggregator.Progress;

            // Runs before IsPreloading is cleared, so OnSceneDisabled returns early for this call.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
