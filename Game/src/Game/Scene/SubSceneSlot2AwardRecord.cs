/*
 * Scene wrapper for the slot2 award record panel. OnScenePreload starts LoadAsset, which loads
 * "panel_slot2_awardrecord" under _anchorCenter and reports progress while it loads. It then waits
 * for the panel to be ready, deactivates the scene and clears IsPreloading. Disabling the scene
 * hides the panel once it exists.
 */
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using Game.RpcImplement;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneSlot2AwardRecord : Core.Scene.SceneBase
    {
        public Transform _anchorCenter;
        private PanelSlot2AwardRecord _panelAwardRecord;

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot2awardrecord";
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
            // Each time the scene is enabled with its panel loaded, the panel is shown and a
            // machine prize record request is sent.
            if (_panelAwardRecord != null)
            {
                _panelAwardRecord.Show();
                RpcSender.MachinePrizeRecord();
            }
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading) return;

            if (_panelAwardRecord != null)
                _panelAwardRecord.Hide();
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "slot2awardrecord";
            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            var aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot2_awardrecord", _anchorCenter));

            var e = aggregator.ExecuteAll();
            // WaitWhile checks its predicate once per frame, so each check advances the aggregator
            // one step and copies its progress. Values the aggregator yields are not waited on
            // themselves.
            yield return new WaitWhile(() =>
                                      {
                                          Progress = aggregator.Progress;
                                          return e.MoveNext();
                                      });

            _panelAwardRecord = PanelManager.Instance.GetPanel<PanelSlot2AwardRecord>("panel_slot2_awardrecord");
            yield return new WaitWhile(() => !_panelAwardRecord.IsReady);

            Progress = aggregator.Progress;
            // SetActive(false) runs while IsPreloading is still true, and in that state
            // OnSceneDisabled returns early without hiding the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
