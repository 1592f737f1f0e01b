/*
 * Shows the slot machine info panel as a sub-scene. Preload loads panel_slot1_machineinfo through
 * a CoroutineAggregator, copying its progress into Progress each frame. It then waits for the
 * panel's IsReady before deactivating the sub-scene and clearing IsPreloading. Enable shows the
 * loaded panel, and disable outside preload hides it.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project.Manager;

namespace Game.Scene
{
    /// <summary>
    /// 导航面板——slot1 machine info
    /// </summary>
    public class SubSceneSlot1MachineInfo : SceneBase
    {
        //配置
        public Transform _anchorCenter;
        /// <summary>
        /// This field is not serialized, so it is null until LoadAsset assigns it, and enable and
        /// disable skip the panel until then.
        /// </summary>
        private Gui.Panel.PanelSlot1MachineInfo _panelMachineInfo;

        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot1machineinfo";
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
            {
                _panelMachineInfo.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // LoadAsset deactivates the sub-scene while IsPreloading is still true, so this guard
            // keeps that step from calling Hide on the new panel.
            if (IsPreloading)
            {
                return;
            }

            if (_panelMachineInfo != null)
            {
                _panelMachineInfo.Hide();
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
            SceneName = "slot1machineinfo";
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();

            //机台简介
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot1_machineinfo", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            // The predicate runs once per frame: it records the aggregator progress, then advances
            // the load. The wait ends when the aggregated enumerator is exhausted.
            yield return new WaitWhile(() => {
                Progress = aggregator.Progress;
                return enumerator.MoveNext();
            });

            _panelMachineInfo = PanelManager.Instance.GetPanel<Gui.Panel.PanelSlot1MachineInfo>("panel_slot1_machineinfo");
            yield return new WaitWhile(() => {
                return !_panelMachineInfo.IsReady;
            });

            // Progress is copied once more because the last predicate call recorded the value from
            // before the final step.
            Progress = aggregator.Progress;

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
