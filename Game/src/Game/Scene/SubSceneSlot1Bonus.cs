/*
 * Runs the two slot bonus panels as one sub-scene. Preload loads panel_slot1_bonus_01 and
 * panel_slot1_bonus_02 together through a CoroutineAggregator and waits until both report IsReady.
 * On enable, the static spin data on PanelSlot1Play picks which of the two panels to activate, and
 * that panel receives the current bet and the main line's reward. On disable, each active panel is
 * turned off and the server is told the extra play finished.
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
    /// 导航面板——slot1 bonus
    /// </summary>
    public class SubSceneSlot1Bonus : SceneBase
    {
        //配置
        public Transform _anchorCenter;

        [SerializeField]
        private Gui.Panel.PanelSlot1Bonus1 _panelSlot1Bonus1;
        [SerializeField]
        private Gui.Panel.PanelSlot1Bonus2 _panelSlot1Bonus2;
        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            SceneName = "slot1Bonus";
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
            // Nothing is shown unless both panels loaded, even though only one of them is used per
            // enable.
            if (_panelSlot1Bonus1 != null && _panelSlot1Bonus2 != null)
            {
                // The bet is read from the in-game slot panel registered as panel_slot1_ingame, so
                // that panel must already be loaded.
                int bet = PanelManager.Instance.GetPanel<PanelSlot1Play>("panel_slot1_ingame").CurrentBetMoney;
                // Only reward cases 11 and 10 activate a panel. Any other value leaves both panels
                // inactive.
                if (PanelSlot1Play.diskData.rewardCase == 11)
                {
                    _panelSlot1Bonus1.Bet = bet;
                    // mainLine is used as a 1-based index: a mainLine of 3 reads lineReward[2].
                    int index = PanelSlot1Play.diskData.mainLine - 1;
                    _panelSlot1Bonus1.Bonus = PanelSlot1Play.diskData.lineReward[index];
                    _panelSlot1Bonus1.SetActive(true);
                }
                else if (PanelSlot1Play.diskData.rewardCase == 10)
                {
                    _panelSlot1Bonus2.Bet = bet;
                    int index = PanelSlot1Play.diskData.mainLine - 1;
                    _panelSlot1Bonus2.Bonus = PanelSlot1Play.diskData.lineReward[index];
                    _panelSlot1Bonus2.SetActive(true);
                }
            }
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading)
            {
                return;
            }

            // Each active panel sends its own finish notice, so if both were active the server
            // receives MachineExtraPlayFinish twice.
            if (_panelSlot1Bonus1.isActiveAndEnabled)
            {
                _panelSlot1Bonus1.SetActive(false);
                RpcSender.MachineExtraPlayFinish();
            }
            if (_panelSlot1Bonus2.isActiveAndEnabled)
            {
                _panelSlot1Bonus2.SetActive(false);
                RpcSender.MachineExtraPlayFinish();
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
            SceneName = "slot1Bonus";
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();

            //截场
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot1_bonus_01", _anchorCenter), (int)eRequestPriority.MEDIUM);
            // Both loads share one aggregator, so Progress reflects the pair rather than either
            // panel alone.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_slot1_bonus_02", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            yield return new WaitWhile(() => {
                Progress = aggregator.Progress;
                return enumerator.MoveNext();
            });

            _panelSlot1Bonus1 = PanelManager.Instance.GetPanel<Gui.Panel.PanelSlot1Bonus1>("panel_slot1_bonus_01");
            _panelSlot1Bonus2 = PanelManager.Instance.GetPanel<Gui.Panel.PanelSlot1Bonus2>("panel_slot1_bonus_02");
            yield return new WaitWhile(() => {
                // The coroutine stays here while either panel is still not ready.
                return !_panelSlot1Bonus1.IsReady||!_panelSlot1Bonus2.IsReady;
            });

            Progress = aggregator.Progress;

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion
    } // class
} // namespace
