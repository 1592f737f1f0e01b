/*
 * Sub scene "evaluation", the name SceneSlot2Play checks when it sends event 26. Preloading loads
 * panel_evaluation under the center anchor and sets Progress to 1 only after the panel is ready.
 * After that, enabling and disabling call Show and Hide on the panel.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneEvaluation : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelEvaluation _panelEvaluation;
        protected override void OnSceneAwake()
        {
            // The name is set when the scene wakes and again in OnScenePreload, so it is present
            // whichever runs first.
            SceneName = "evaluation";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelEvaluation != null)
            {
                _panelEvaluation.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // Skips Hide while preloading, so the final SetActive(false) in LoadAsset leaves the
            // panel as it is.
            if (IsPreloading) return;

            if (_panelEvaluation != null)
            {
                _panelEvaluation.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "evaluation";

            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            if (_anchorCenter == null)
            {
                // If no anchor was assigned, it is looked up by a path relative to this transform.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }

            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();

            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_evaluation", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            _panelEvaluation = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelEvaluation>("panel_evaluation");

            while (!_panelEvaluation.IsReady)
            {
                yield return null;
            }

            // Progress jumps straight to 1 here. It stays at its earlier value while the panel
            // loads, because the loop above does not copy the aggregator's progress.
            Progress = 1;

            // Deactivates before clearing IsPreloading, so the resulting disable does not hide the
            // panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
