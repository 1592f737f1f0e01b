/*
 * Sub scene "bankruptcy". Preloading loads panel_bankruptcy under the center anchor and then
 * deactivates the sub scene. Later enable and disable calls Show and Hide that panel. Progress is
 * set to 1 before the load starts.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneBankruptcy : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelBankruptcy _panelBankruptcy;

        protected override void OnSceneAwake()
        {
            // The name is set when the scene wakes and again in OnScenePreload, so it is present
            // whichever runs first.
            SceneName = "bankruptcy";
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            if (_panelBankruptcy != null)
            {
                _panelBankruptcy.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // Skips hiding while preloading, so the SetActive(false) at the end of LoadAsset does
            // not call Hide.
            if (IsPreloading) return;

            if (_panelBankruptcy != null)
            {
                _panelBankruptcy.Hide();
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "bankruptcy";

            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            if (_anchorCenter == null)
            {
                // Falls back to a path relative to this transform when no anchor was assigned.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }

            // Progress is reported as 1 before the panel is loaded.
            Progress = 1;

            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();

            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_bankruptcy", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            _panelBankruptcy = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelBankruptcy>("panel_bankruptcy");

            while (!_panelBankruptcy.IsReady)
            {
                yield return null;
            }

            // Deactivates the sub scene before clearing IsPreloading. After that, enabling calls
            // Show and disabling calls Hide.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
