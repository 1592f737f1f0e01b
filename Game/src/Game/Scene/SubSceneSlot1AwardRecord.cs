/*
 * Presents the slot machine award-record sub-scene. Preload loads panel_slot1_awardsrecord through
 * a CoroutineAggregator, then waits on the panel's IsReady before deactivating itself and clearing
 * IsPreloading. Each enable shows the panel and requests the machine prize record from the server,
 * and each disable outside preload hides it.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Common;

namespace Game.Scene
{
    public class SubSceneSlot1AwardRecord : SceneBase
    {
        public Transform _anchorCenter;
        private Gui.Panel.PanelSlot1AwardRecord _panelAwardRecord;

        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            // The same name is set again in OnScenePreload.
            SceneName = "slot1awardrecord";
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
            if (_panelAwardRecord != null)
            {
                _panelAwardRecord.Show();
                // The prize record request is sent only when the panel exists, so an enable that
                // comes before preload finishes sends nothing.
                RpcImplement.RpcSender.MachinePrizeRecord();
            }
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading)
            {
                return;
            }

            if (_panelAwardRecord != null)
            {
                _panelAwardRecord.Hide();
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
            SceneName = "slot1awardrecord";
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

            //机台记录
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot1_awardsrecord", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            // WaitWhile evaluates this predicate once per frame. Each evaluation copies the
            // aggregator progress and advances the aggregated load by one step, until that
            // enumerator is exhausted.
            yield return new WaitWhile(() => {
                Progress = aggregator.Progress;
                return enumerator.MoveNext();
            });

            _panelAwardRecord = PanelManager.Instance.GetPanel<Gui.Panel.PanelSlot1AwardRecord>("panel_slot1_awardsrecord");
            yield return new WaitWhile(() => {
                return !_panelAwardRecord.IsReady;
            });

            Progress = aggregator.Progress;

            // This runs before IsPreloading is cleared, so the guard in OnSceneDisabled still
            // holds if deactivation reaches it.
            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
