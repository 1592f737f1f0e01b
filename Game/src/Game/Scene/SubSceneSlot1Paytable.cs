/*
 * Shows the slot paytable as a sub-scene. Preload loads panel_slot1_paytable through a
 * CoroutineAggregator and waits on its IsReady, then deactivates the sub-scene and clears
 * IsPreloading. After that, enabling shows the paytable panel and disabling hides it.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using UnityEngine.SceneManagement;
using Game.Gui.Panel;
using Game.RpcImplement;

namespace Game.Scene
{
    /// <summary>
    /// 导航面板——paytable
    /// </summary>
    public class SubSceneSlot1Paytable : SceneBase
    {
        //配置
        [SerializeField]
        private Gui.Panel.PanelSlot1Paytable _panelPaytable;

        /// <summary>
        /// This transform is passed to LoadPanel as the parent exactly as assigned, and LoadAsset
        /// does not search for it.
        /// </summary>
        public Transform _anchorCenter;

        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            // The same name is set again in OnScenePreload.
            SceneName = "slot1paytable";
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
            {
                _panelPaytable.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // The sub-scene is deactivated at the end of LoadAsset while IsPreloading is still
            // true, and this return keeps that step from hiding the panel.
            if (IsPreloading)
            {
                return;
            }

            if (_panelPaytable != null)
            {
                _panelPaytable.Hide();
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
            SceneName = "slot1paytable";
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();

            //赔率表
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot1_paytable", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            // Each frame the predicate stores the aggregator progress and advances the load by one
            // step. The wait ends when that enumerator reports no more steps.
            yield return new WaitWhile(() => {
                Progress = aggregator.Progress;
                return enumerator.MoveNext();
            });

            _panelPaytable = PanelManager.Instance.GetPanel<Gui.Panel.PanelSlot1Paytable>("panel_slot1_paytable");
            // Polls once per frame until the panel reports ready, and relies on the lookup above
            // having found the panel.
            while (false == _panelPaytable.IsReady)
            {
                yield return null;
            }

            Progress = aggregator.Progress;

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
