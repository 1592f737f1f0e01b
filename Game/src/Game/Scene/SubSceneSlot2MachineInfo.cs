/*
 * Scene wrapper for the slot2 machine info panel. OnScenePreload starts LoadAsset, which loads
 * "panel_slot2_machineinfo" under _anchorCenter and reports progress while it loads. It then waits
 * for the panel to be ready, deactivates the scene and clears IsPreloading. Enabling the scene
 * shows the panel and disabling hides it, each only once the panel reference exists.
 */
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneSlot2MachineInfo : Core.Scene.SceneBase
    {
        public Transform _anchorCenter;
        private PanelSlot2MachineInfo _panelMachineInfo;

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot2machineinfo";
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
            if (_panelMachineInfo != null)
                _panelMachineInfo.Show();
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading) return;

            if (_panelMachineInfo != null)
                _panelMachineInfo.Hide();
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "slot2machineinfo";
            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            var aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot2_machineinfo", _anchorCenter));

            var e = aggregator.ExecuteAll();
            // WaitWhile checks its predicate once per frame, so each check advances the aggregator
            // one step and copies its progress. Values the aggregator yields are not waited on
            // themselves.
            yield return new WaitWhile(() =>
                                      {
                                          Progress = aggregator.Progress;
                                          return e.MoveNext();
                                      });

            _panelMachineInfo = PanelManager.Instance.GetPanel<PanelSlot2MachineInfo>("panel_slot2_machineinfo");
            yield return new WaitWhile(() => !_panelMachineInfo.IsReady);

            Progress = aggregator.Progress;
            // SetActive(false) runs while IsPreloading is still true, and in that state
            // OnSceneDisabled returns early without hiding the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
