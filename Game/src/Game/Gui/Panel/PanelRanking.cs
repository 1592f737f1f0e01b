/*
 * Hosts four ranking views (popup, rank list, reward list and top page) and picks which one to
 * show when the panel is activated. Static setters record in PlayerRanking which game a popup is
 * for and that the popup should open. On activation the panel reads PlayerRanking.NowRankingObj,
 * hides every view, opens the shared title bar for non-popup views, and shows the chosen view. On
 * deactivation it hides the title and the views, then tells each lobby's popup manager and the Lua
 * side to recheck popups. Static helpers also pick a counting format string by ranking type and
 * send the popup data request to the ranking server as JSON.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Manager;
using Game.RpcImplement;
using Newtonsoft.Json;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;
using Game.Project.Player;
using Game.Project.Player.Ranking;

namespace Game.Gui.Panel
{
    public class PanelRanking : PanelBase
    {
        [SerializeField]
        private UiRankingPopup _uiRankingPopup;
        [SerializeField]
        private UiRankingRankList _uiRankingRankList;
        [SerializeField]
        private UiRankingRankTopPage _uiRankingRankTopPage;
        [SerializeField]
        private UiRankingRewardList _uiRankingRewardList;

        public static bool MjShowed;
        public static bool Slot1Showed;
        public static bool Slot2Showed;

        public PanelRanking()
        {
        }

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        protected override void OnSetActive(bool active)
        {
            // While ZENROTOR.RunLua is set, this panel does nothing when activated or deactivated.
            if (ZENROTOR.RunLua)
            {
                return;
            }
            // Every view is hidden first, so only the one chosen below stays visible.
            if (active)
            {
                SetAllObjDisabled();

                // The popup view is shown without the title bar.
                if (PlayerRanking.NowRankingObj != RankingObj.Popup)
                {
                    CheckAndOpenTitle();
                }
                switch (PlayerRanking.NowRankingObj)
                {
                    // Popup is one-shot. After it is shown, the state falls back to RankTopPage,
                    // so the next activation without a new SetForOpenPopup call shows the top
                    // page.
                    case RankingObj.Popup:
                        _uiRankingPopup.Show(null);
                        PlayerRanking.NowRankingObj = RankingObj.RankTopPage; //PanelRanking.SetForOpenPopup 已經更改NowRankingObj的值，要再改回來
                        break;
                    case RankingObj.RankList:
                        _uiRankingRankList.Show();
                        break;
                    case RankingObj.RewardList:
                        _uiRankingRewardList.Show();
                        break;
                    case RankingObj.RankTopPage:
                        _uiRankingRankTopPage.Show();
                        break;
                    // Any other value only logs a warning, and all views stay hidden.
                    default:
                        Log.Warn("unknown ranking obj:{0}", PlayerRanking.NowRankingObj);
                        break;
                }
            }
            else
            {
                CheckAndCloseTitle();
                SetAllObjDisabled();
                DispatchInitPopupEvent(); //關閉的時候檢查有沒有要開彈窗
            }
        }

        /// <summary>
        /// 從各個按鈕按出來開啟PanelRanking的地方呼叫.
        /// </summary>
        public void OpenRankList(int tab = 1)
        {
            // Makes sure the title bar is up, then shows the list at the given tab, 1 by default.
            // The other views are left as they are here.
            CheckAndOpenTitle();
            _uiRankingRankList.Show(tab);
        }

        /// <summary>
        /// 從各個按鈕按出來開啟PanelRanking的地方呼叫.
        /// </summary>
        public void OpenRewardList(int tab = 1)
        {
            // Same pattern as OpenRankList, for the reward list.
            CheckAndOpenTitle();
            _uiRankingRewardList.Show(tab);
        }

        /// <summary>
        /// 從各個按鈕按出來開啟PanelRanking的地方呼叫.
        /// </summary>
        public void OpenRankTopPage()
        {
            // Same pattern, for the top page, which takes no tab.
            CheckAndOpenTitle();
            _uiRankingRankTopPage.Show();
        }

        /// <summary>
        /// 設定PanelRanking要開啟彈出的時候該做的事.
        /// </summary>
        public static void SetForOpenPopupInMjLobby()
        {
            // Only records the target. Without RunLua nothing opens here, and OnSetActive picks up
            // Popup on the panel's next activation. With RunLua the ranking sub scene is requested
            // directly.
            PlayerRanking.NowRankingObj = RankingObj.Popup;
            PlayerRanking.Game = RankingGameType.Mj;
            if (ZENROTOR.RunLua)
            {
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
                return;
            }
        }

        /// <summary>
        /// 設定PanelRanking要開啟彈出的時候該做的事.
        /// </summary>
        public static void SetForOpenPopupInSlot1Lobby()
        {
            // Same as the Mj version, for Slot1.
            PlayerRanking.NowRankingObj = RankingObj.Popup;
            PlayerRanking.Game = RankingGameType.Slot1;
            if (ZENROTOR.RunLua)
            {
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
                return;
            }
        }

        /// <summary>
        /// 設定PanelRanking要開啟彈出的時候該做的事.
        /// </summary>
        public static void SetForOpenPopupInSlot2Lobby()
        {
            // Same as the Mj version, for Slot2.
            PlayerRanking.NowRankingObj = RankingObj.Popup;
            PlayerRanking.Game = RankingGameType.Slot2;
            if (ZENROTOR.RunLua)
            {
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
                return;
            }
        }

        /// <summary>
        /// 設定PanelRanking要開啟彈出的時候該做的事.
        /// </summary>
        public static void SetForOpenPopupInDerbyBet()
        {
            // Same as the Mj version, for DerbyBet.
            PlayerRanking.NowRankingObj = RankingObj.Popup;
            PlayerRanking.Game = RankingGameType.DerbyBet;
            if (ZENROTOR.RunLua)
            {
				SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("ranking", false);
                return;
            }
        }

        /// <summary>
        /// Maps a ranking type to a DefString format: 1 to 3401, 2 to 3402, 3, 4, 7 and 11 to 3403,
        /// 5 and 8 to 3404, 6 to 3405, and 9, 10 and 12 to 3428. Any other type logs a warning and
        /// returns "{0}", which passes a single argument through unchanged when used as a composite
        /// format.
        /// </summary>
        public static string GetCountingStringFormatByRankingType(int rankingType)
        {
            string format;
            switch (rankingType)
            {
                case 1:
                    format = DefString.GetString(3401);
                    break;
                case 2:
                    format = DefString.GetString(3402);
                    break;
                case 3:
                    format = DefString.GetString(3403);
                    break;
                case 4:
                    format = DefString.GetString(3403);
                    break;
                case 5:
                    format = DefString.GetString(3404);
                    break;
                case 6:
                    format = DefString.GetString(3405);
                    break;
                case 7:
                    format = DefString.GetString(3403);
                    break;
                case 8:
                    format = DefString.GetString(3404);
                    break;
                case 9:
                    format = DefString.GetString(3428);
                    break;
                case 10:
                    format = DefString.GetString(3428);
                    break;
                case 11:                    
                    format = DefString.GetString(3403);
                    break;
                case 12:
                    format = DefString.GetString(3428);
                    break;
                default:
                    Log.Warn("cannot find string by ranking type:{0}", rankingType);
                    format = "{0}";
                    break;
            }
            return format;
        }

        public static void RequestRankingPopupData()
        {
            // Does nothing under RunLua. Otherwise it locks all input under "RankingRpc" and asks
            // the ranking server for popup data for PlayerRanking.Game and that game's first
            // ranking type.
            if (ZENROTOR.RunLua)
            {
                return;
            }
            SingletonBase<LockManager>.Instance.LockAll("RankingRpc");

            int rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetFirstRankingTypeByGame(PlayerRanking.Game);
            Dictionary<string, string> request = new Dictionary<string, string>();
            
            // Both values are sent as decimal strings; e.g. game 2 with ranking type 5 serializes
            // to {"game_type":"2","ranking_type":"5"}.
            request.Add("game_type", ((int)PlayerRanking.Game).ToString());
            request.Add("ranking_type", ((int)rankingType).ToString());

            string jsonRequest = JsonConvert.SerializeObject(request);
            RpcSender.RankingServerCmd((int)RankingCmd.Popup, jsonRequest);
        }

        private void SetAllObjDisabled()
        {
            _uiRankingRankTopPage.gameObject.SetActive(false);
            _uiRankingRankList.gameObject.SetActive(false);
            _uiRankingRewardList.gameObject.SetActive(false);
            _uiRankingPopup.gameObject.SetActive(false);

        }

        private static void CheckAndOpenTitle()
        {
            // Shows the shared title only when it is not already active and enabled, so repeated
            // opens do not call Show again.
            if (SingletonBase<SceneGlobal>.Instance.PanelTitle.isActiveAndEnabled)
            {
                return;
            }
            SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
        }

        private static void CheckAndCloseTitle()
        {
            // Mirror of CheckAndOpenTitle: Hide is called only when the title is active and
            // enabled.
            if (!SingletonBase<SceneGlobal>.Instance.PanelTitle.isActiveAndEnabled)
            {
                return;
            }
            SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
        }

        private static void DispatchInitPopupEvent()
        {
            // All three lobby popup managers get InitPopup whichever game's ranking was open, and
            // then the Lua events module broadcasts PopupClosed.
            SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch((int)PopupEventState.InitPopup);
            SingletonBase<PlayerData>.Instance.Slot1LobbyPopupManager.Event.Dispatch((int)PopupEventState.InitPopup);
            SingletonBase<PlayerData>.Instance.Slot2LobbyPopupManager.Event.Dispatch((int)PopupEventState.InitPopup);

            HLUA.CallMethod("events.lua", "events", "NoCorutineBrocast", "PopupClosed");
        }


        /// <summary>
        /// Selects the view OnSetActive shows. Popup is transient and is replaced by RankTopPage
        /// once it has been shown.
        /// </summary>
        public enum RankingObj
        {
            Popup = 1,

            /// <summary>
            /// 排行榜的每一項點選進去的榜單
            /// </summary>
            RankList = 2,

            RankTopPage = 3,

            RewardList = 4,
        }
    }   
}
