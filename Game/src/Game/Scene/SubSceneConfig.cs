/*
 * Sub scene "config". Preloading loads panel_config under the center anchor, and Progress follows
 * the load's aggregator. Enabling shows the panel with the global title panel, and disabling hides
 * both unless preloading is still under way.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneConfig : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelConfig _panelConfig;

        /// <summary>
        /// SceneName is set here and again in OnScenePreload, so the name exists whichever runs
        /// first.
        /// </summary>
        protected override void OnPreAwakeDo()
        {
            SceneName = "config";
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
            // The title panel is shown only when the config panel has loaded.
            if (_panelConfig != null)
            {
                _panelConfig.SetActive(true);

                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // Returns early while preloading, so deactivating at the end of LoadAsset does not
            // hide the panel or the title.
            if (IsPreloading) return;

            if (_panelConfig != null)
            {
                _panelConfig.SetActive(false);

                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.Hide(true);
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
            SceneName = "config";

            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            if (_anchorCenter == null)
            {
                // Looks the anchor up by a path relative to this transform only when none was
                // assigned.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }

            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();

            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_config", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                // Progress mirrors the aggregator each frame while the panel loads.
                Progress = aggregator.Progress;

                yield return null;
            }

            _panelConfig = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelConfig>("panel_config");

            while (!_panelConfig.IsReady)
            {
                yield return null;
            }

            // Copied once more after the panel reports IsReady, since the loop above ends as soon
            // as the aggregator does.
            Progress = aggregator.Progress;

            // Deactivates while IsPreloading is still true, and only then clears the flag so later
            // disables hide the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
