/*
 * Sub scene "events". Preloading loads panel_event under the center anchor. When the sub scene is
 * enabled, it either shows the panel directly or first requests the event list from the server,
 * depending on a cooldown time kept in PlayerData.EventInfo. When the request path is taken, the
 * panel appears only when event 1 arrives on EventInfo's channel and ReplyEventList runs.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneEvents : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelEvent _panelEvent;

        /// <summary>
        /// SceneName is set here and again in OnScenePreload, so it is in place whichever runs
        /// first.
        /// </summary>
        protected override void OnPreAwakeDo()
        {
            SceneName = "events";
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
            // Enabling during preload neither registers the listener nor shows anything.
            if (IsPreloading) return;
            Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.EventInfo.Event.AddListener(1, ReplyEventList);
            // Once the adjusted game time has reached EventInfo.CDTime, the list is requested from
            // the server and OpenByButton is set. The panel then waits for ReplyEventList. Before
            // that time the panel is shown at once.
            if (Game.Common.GameTime.instance.GetAdjustTime() >= Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.EventInfo.CDTime)
            {
                Game.RpcImplement.RpcSender.EventSystemRequest((int)Game.RpcExdata.EventRequestType.EVENT_RQ_EVENTLIST, 0);
                Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.EventInfo.OpenByButton = true;
            }
            else
            {
                if (_panelEvent != null)
                {
                    _panelEvent.Show();
                }
            }
        }

        protected override void OnSceneDisabled()
        {
            // The listener is removed before the IsPreloading check, so it is cleared even when
            // disabling happens during preload.
            Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.EventInfo.Event.RemoveListener(1, ReplyEventList);
            if (IsPreloading) return;
            if (_panelEvent != null)
            {
                _panelEvent.Hide();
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
            SceneName = "events";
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
            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_event", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                // Progress mirrors the aggregator while the panel loads, and is copied again once
                // the panel is ready.
                Progress = aggregator.Progress;
                yield return null;
            }

            _panelEvent = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelEvent>("panel_event");

            while (!_panelEvent.IsReady)
            {
                yield return null;
            }

            Progress = aggregator.Progress;
            // Deactivates while IsPreloading is still true. Both enable and disable return early
            // on that flag, so neither the listener nor the panel is touched by this call.
            SetActive(false);
            IsPreloading = false;
        }

        /// <summary>
        /// Handles event 1 while the sub scene is enabled. It records the EVENT_UI_OPEN trace point
        /// and then shows the panel, if the panel has loaded.
        /// </summary>
        private void ReplyEventList(Game.Project.Player.EventInfoEvent e)
        {
            Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.EVENT_UI_OPEN);
            if (_panelEvent != null)
            {
                _panelEvent.Show();
            }
        }
    }
}
