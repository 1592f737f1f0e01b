/*
 * Scene wrapper for the slot2 paytable panel. OnScenePreload starts LoadAsset, which loads
 * "panel_slot2_paytable" under _anchorCenter and reports progress while it loads. It then polls
 * until the panel is ready, deactivates the scene and clears IsPreloading. Enabling the scene
 * shows the panel and disabling hides it, each only when the reference is set.
 */
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneSlot2Paytable : Core.Scene.SceneBase
    {
        /// <summary>
        /// Serialized, but LoadAsset overwrites it with the panel it loads.
        /// </summary>
        [SerializeField] private PanelSlot2Paytable _panelPaytable;
        public Transform _anchorCenter;

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot2paytable";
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
            if (_panelPaytable != null)
                _panelPaytable.Show();
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading) return;

            if (_panelPaytable != null)
                _panelPaytable.Hide();
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "slot2paytable";
            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            var aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot2_paytable", _anchorCenter));

            var e = aggregator.ExecuteAll();
            // WaitWhile checks its predicate once per frame, so each check advances the aggregator
            // one step and copies its progress.
            yield return new WaitWhile(() =>
                                      {
                                          Progress = aggregator.Progress;
                                          return e.MoveNext();
                                      });

            _panelPaytable = PanelManager.Instance.GetPanel<PanelSlot2Paytable>("panel_slot2_paytable");
            // Checks readiness once per frame.
            while (!_panelPaytable.IsReady)
                yield return null;

            Progress = aggregator.Progress;
            // SetActive(false) runs while IsPreloading is still true, and in that state
            // OnSceneDisabled returns early without hiding the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
