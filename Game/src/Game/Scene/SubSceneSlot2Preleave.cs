/*
 * Scene wrapper for the slot2 keep-machine panel. OnScenePreload starts LoadAsset, which loads
 * "panel_slot2_savemachine" under _anchorCenter and reports progress while it loads. It then waits
 * for the panel to be ready, deactivates the scene and clears IsPreloading. Enabling the scene
 * shows the panel and disabling hides it, each only once the panel reference exists.
 */
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneSlot2Preleave : Core.Scene.SceneBase
    {
        public Transform _anchorCenter;
        private PanelSlot2KeepMachine _panelKeepMachine;

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot2preleave";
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
            if (_panelKeepMachine != null)
                _panelKeepMachine.Show();
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading) return;

            if (_panelKeepMachine != null)
                _panelKeepMachine.Hide();
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "slot2preleave";
            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            var aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot2_savemachine", _anchorCenter));

            var e = aggregator.ExecuteAll();
            // WaitWhile checks its predicate once per frame, so each check advances the aggregator
            // one step and copies its progress. Values the aggregator yields are not waited on
            // themselves.
            yield return new WaitWhile(() =>
                                      {
                                          Progress = aggregator.Progress;
                                          return e.MoveNext();
                                      });

            _panelKeepMachine = PanelManager.Instance.GetPanel<PanelSlot2KeepMachine>("panel_slot2_savemachine");
            yield return new WaitWhile(() => !_panelKeepMachine.IsReady);

            Progress = aggregator.Progress;
            // SetActive(false) runs while IsPreloading is still true, and in that state
            // OnSceneDisabled returns early without hiding the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
