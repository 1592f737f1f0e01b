/*
 * Drives a ranking popup that shows the player's own rank, score and gap to the next rank, plus a
 * scrolled list of ranking entries for one of several game tabs. Show registers ranking reply
 * listeners, plays the open tween and fills the labels, then SetRankData fills both the player's
 * summary and the list from data cached in PlayerData's PlayerRanking. Switching tabs sends a
 * ranking-server request when a latest ranking uid exists, and the reply handler re-renders with
 * that uid; otherwise it renders straight from the cache. Hide removes the listeners before the
 * close tween, and the rank-list and reward buttons close the popup and then ask the ranking panel
 * to open the matching page for the current tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;
using Game.RpcImplement;
using Newtonsoft.Json;
using Game.Gui.Panel;
using Game.Project.Manager;
using Game.Core.Scene;

namespace Game.Gui.Component
{
    /// <summary>
    /// ランキングポップアップの UI。
    /// </summary>
    public class UiRankingPopup : MonoBehaviour
    {
        /// <summary>
        /// Sprite names swapped onto tab backgrounds by SetTabEnabled: the selected tab gets the
        /// enabled one and every other tab gets the disabled one.
        /// </summary>
        const string TAB_SPRITE_NAME_DISABLED = "BTN_Paging1"; // BTN_Paging1
        const string TAB_SPRITE_NAME_ENABLED = "BTN_Paging2"; // BTN_Paging2
        /// <summary>
        /// _tabLabels and _tabBackgroundSprites are indexed from 0 while tab numbers start at 1, so
        /// tab n maps to element n - 1; the buttons themselves are told apart by GameObject name in
        /// OnTabBtnClick.
        /// </summary>
        [SerializeField] List<UIButton> _tabBtns; // RankingPopup の TabBtn
        [SerializeField] List<UILabel> _tabLabels; // RankingPopup の TabLabel
        [SerializeField] List<UISprite> _tabBackgroundSprites; // RankingPopup の TabBackgroundSprite
        [SerializeField] UjScrollView _scrollView; // RankingPopup の ScrollView
        [SerializeField] UISprite _iconMdSprite; // RankingPopup の IconMdSprite
        [SerializeField] UILabel _nameLabel; // RankingPopup の NameLabel
        [SerializeField] UILabel _rankLabel; // RankingPopup の RankLabel
        [SerializeField] UILabel _scoreLabel; // RankingPopup の ScoreLabel
        [SerializeField] UILabel _nextScoreLabel; // RankingPopup の NextScoreLabel
        [SerializeField] UIButton _rankListBtn; // RankingPopup の RankListBtn
        [SerializeField] UIButton _rewardListBtn; // RankingPopup の RewardListBtn
        [SerializeField] UILabel _rankListBtnLabel; // RankingPopup の RankListBtnLabel
        [SerializeField] UILabel _rewardListBtnLabel; // RankingPopup の RewardListBtnLabel
        [SerializeField] UISprite _closeBtn; // RankingPopup の CloseBtn
        [SerializeField] UILabel _rankTitleLabel; // RankingPopup の RankTitleLabel
        [SerializeField] UILabel _nameTitleLabel; // RankingPopup の NameTitleLabel
        [SerializeField] UILabel _scoreTitleLabel; // RankingPopup の ScoreTitleLabel
        [SerializeField] UIPlayTween _uiPlayTween; // RankingPopup の UiPlayTween

        /// <summary>
        /// Replaced on every SetRankData call, either with the cached list for the shown ranking or
        /// with an empty list when none is cached, so SetItem can index it without a null check.
        /// </summary>
        List<PlayerRedisData> _itemList = new List<PlayerRedisData>(); // 上位 50 件のデータ
        /// <summary>
        /// 1-based tab number that selects the ranking type for every lookup; Show resets it to 1
        /// and OnTabBtnClick sets it from the pressed button's name.
        /// </summary>
        int _nowTab; // 現在のタブ

        /// <summary>
        /// When ZENROTOR.RunLua is set, no click handlers are registered here.
        /// </summary>
        void Awake()
        {
            if (ZENROTOR.RunLua)
            {
                return;
            }

            for (int i = 0, cnt = _tabBtns.Count; i < cnt; i++)
            {
                // All tab buttons share one handler, which reads the tab number from the clicked
                // object's name.
                NGUITools.AddMissingComponent<UJUIEventListener>(_tabBtns[i].gameObject).onClick = OnTabBtnClick;
            }

            NGUITools.AddMissingComponent<UJUIEventListener>(_rankListBtn.gameObject).onClick = OnRankListBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_rewardListBtn.gameObject).onClick = OnRewardListBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
        }

        void OnDestroy()
        {
            if (ZENROTOR.RunLua)
            {
                return;
            }

            // Detaches the reply handlers if the object is destroyed while open, since Hide may
            // not have run.
            RemoveRpcListener();
        }

        // 開く。
        public void Show(EventDelegate.Callback finishCb = null)
        {
            // Listeners are added before this popup can send any request, so replies to tab or
            // rank-list requests reach the handlers; Hide removes them again.
            AddRpcListener();
            PlayTweener(true, finishCb);

            // Each opening starts on tab 1, whatever tab was shown when it was last closed.
            _nowTab = 1;
            SetBtnText();
            SetTabEnabled(_nowTab);
            SetTitle();
            SetTabLabel();
            SetMineInfo();

            // With no uid, SetRankData uses the latest ranking uid for the current tab's type.
            SetRankData();
        }

        // 閉じる。
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            // Detaching first means a reply that arrives during the close tween no longer
            // re-renders or re-hides the popup.
            RemoveRpcListener();
            PlayTweener(false, finishCb);
        }

        // ランキングデータから自分の名前情報にマッチしたindexを探す
        private static int FindIndexInTop50(IList<PlayerRedisData> list)
        {
            // Matching is by nickname only: the first entry whose Name equals it wins, and -1
            // means the player is not in the list.
            string name = SingletonBase<PlayerData>.Instance.Info.Nickname;
            for (int i = 0, cnt = list.Count; i < cnt; i++)
            {
                if (list[i].Name == name)
                {
                    return i;
                }
            }

            return -1;
        }

        // 自分のランキング情報を更新。
        private void SetMineRankInfo(string rankingUid = null)
        {
            PlayerRanking playerRankingData = SingletonBase<PlayerData>.Instance.PlayerRanking;
            int rankingType = playerRankingData.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            // A null uid falls back to the latest ranking of the current tab's type.
            rankingUid = rankingUid ?? playerRankingData.GetLatestRankingUid(rankingType);
            string countingStringFormat = PanelRanking.GetCountingStringFormatByRankingType(rankingType);
            string nextScoreStr = " ---- ";
            // Rank, score and next-rank score start from the per-ranking values stored in
            // PlayerRanking; the cached list below overrides them when the player appears in it.
            int rank = playerRankingData.GetRank(rankingUid);
            long score = playerRankingData.GetScore(rankingUid);
            long nextScore = playerRankingData.GetNextScore(rankingUid);

            // top50に自分の情報が含まれていれば、ちゃんとしたデータにする
            List<PlayerRedisData> rankData = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankData(rankingUid);
            if (rankData != null)
            {
                int myIndex = FindIndexInTop50(rankData);
                if (myIndex >= 0)
                {
                    // Inside the list, the entry just above supplies the score to beat. Example:
                    // the player at index 2 with 850 and index 1 with 900 gives nextScore 900.
                    score = rankData[myIndex].Score;
                    rank = rankData[myIndex].Rank;
                    nextScore = myIndex - 1 >= 0 ? rankData[myIndex - 1].Score : 0; // 前が無い場合(つまり1位)は0のまま
                }
            }

            // Only ranks below first place show a gap. The gap is the next score minus the
            // player's own score, floored at 1: 900 - 850 gives 50, and a tie at 900 - 900 gives
            // 1. Rank 1, or a rank of 0 or below, keeps the dashes.
            if (rank > 1)
            {
                nextScore = Math.Max(nextScore - score, 1L);
                nextScoreStr = nextScore.ToString();
            }

            // A positive rank is formatted into one string resource; any other rank shows a fixed
            // resource instead.
            _rankLabel.text = rank > 0 ? string.Format(DefString.GetString(3427), rank) : DefString.GetString(3415);
            // The score format depends on the ranking type, through the format string from
            // PanelRanking.
            _scoreLabel.text = string.Format(countingStringFormat, score);
            _nextScoreLabel.text = string.Format(DefString.GetString(3422), nextScoreStr);
        }

        // 自分のデータをセット。
        private void SetMineInfo()
        {
            int charNo = SingletonBase<PlayerData>.Instance.Role.CharNo;
            string name = SingletonBase<PlayerData>.Instance.Info.Nickname;
            _nameLabel.text = name;
            // The icon is chosen from the player's character number.
            GameFunc.SetMMIconAtlas(_iconMdSprite, charNo);
        }
        
        private void SetTitle()
        {
            _rankTitleLabel.text = DefString.GetString(3416);
            _nameTitleLabel.text = DefString.GetString(3417);
            _scoreTitleLabel.text = DefString.GetString(3418);
        }

        private void SetBtnText()
        {
            _rankListBtnLabel.text = DefString.GetString(3419);
            _rewardListBtnLabel.text = DefString.GetString(3420);
        }

        // タブの表示を切り替え。
        private void SetTabEnabled(int tab)
        {
            // Example: tab 2 gives index 1, so sprite 1 is enabled and sprites 0 and 2 are
            // disabled; a tab outside the list's range leaves every sprite disabled.
            int index = tab - 1;
            for (int i = 0, cnt = _tabBackgroundSprites.Count; i < cnt; i++)
            {
                _tabBackgroundSprites[i].spriteName = index == i ? TAB_SPRITE_NAME_ENABLED : TAB_SPRITE_NAME_DISABLED;
            }
        }

        private void SetTabLabel()
        {
            // Label ids come per game and are indexed by label position, so the list must hold at
            // least as many ids as there are tab labels.
            var l = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingNameIdByGame(PlayerRanking.Game);
            for (int i = 0, cnt = _tabLabels.Count; i < cnt; i++)
            {
                _tabLabels[i].text = DefString.GetString(l[i]);
            }
        }

        // アニメーション
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
  			// Separate keys for opening and closing let the matching UnlockAll release exactly the
  			// lock taken here; input stays locked while the tween plays.
  			string lockKeyString = "RankingPopup" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

			// Added as one-shot, so each Show or Hide contributes a single completion action,
			// which sets the object's active state to match the direction and then releases the
			// lock.
			EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate.Callback(() => {
  				gameObject.SetActive(isForward);
  				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
  			}), true);

            if (finishCb != null)
            {
                // The caller's callback is added after the internal one, so it runs after the
                // active state is set and the lock is released.
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Tween group 0 is played when opening and group 1 when closing.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        
        private void SetRankData(string rankingUid = null)
        {
            // 閉じてから開いたとき用
            if (!_scrollView.gameObject.activeInHierarchy)
            {
                _scrollView.gameObject.SetActive(true);
            }

            // Called before the ranking-type check, so the player's labels update even when the
            // list below is left unchanged.
            SetMineRankInfo(rankingUid); // 現在の自分の情報をセット(更新される可能性あるので)

            int rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            // Type 0 means no ranking is defined for this tab; the list then keeps its previous
            // contents.
            if (rankingType == 0)
            {
                TitanUtil.Log.Debug("ranking type not found, game:{0}, tab:{1}.", PlayerRanking.Game, _nowTab);
                return;
            }

            if (rankingUid == null)
            {
                rankingUid = SingletonBase<PlayerData>.Instance.PlayerRanking.GetLatestRankingUid(rankingType);
            }

            // A cache miss becomes an empty list, so the scroll view shows no rows.
            _itemList = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankData(rankingUid);
            if (_itemList == null)
            {
                _itemList = new List<PlayerRedisData>();
            }
            // The scroll view is repositioned before SetContent, which builds rows through SetItem
            // for indices 0 to Count - 1.
            _scrollView.Reposition();
            _scrollView.SetContent<GridItemRankingPopupRank>(_itemList.Count, SetItem);
        }
        
        private void SetItem(GridItemRankingPopupRank gridItem, int idx)
        {
            // The grid item keeps its index, and its data comes from the same position in
            // _itemList.
            gridItem.Idx = idx;
            PlayerRedisData rank = _itemList[idx];
            gridItem.SetInfo(rank);
        }

        private void AddRpcListener()
        {
            // Both handlers listen on PlayerRanking's shared event hub, keyed by reply type, so
            // AddRpcListener and RemoveRpcListener must stay paired.
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(PlayerRanking.ReplyEventKey.GetPopupDataByUid, OnReplyGetPopupDataByUid);
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(PlayerRanking.ReplyEventKey.GetRankingDataByGame, OnReplyGetRankingDataByGame);
        }

        private void RemoveRpcListener()
        {
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(PlayerRanking.ReplyEventKey.GetPopupDataByUid, OnReplyGetPopupDataByUid);
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(PlayerRanking.ReplyEventKey.GetRankingDataByGame, OnReplyGetRankingDataByGame);
        }
        #region ボタン関連
        // 閉じるボタンタップ。
        private void OnCloseBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_POPUP_CLOSE_BTN);
            // Closing the sub-scene is deferred until the close tween finishes.
            Hide(SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene);
        }

        // 各ゲームタブをタップ。
        private void OnTabBtnClick(UnityEngine.Object e)
        {
            // The tab number is the button name with the btn_game prefix removed, so btn_game3
            // gives 3; any non-numeric suffix makes Convert.ToInt32 throw.
            int tab = Convert.ToInt32(e.name.Replace("btn_game", string.Empty));
            if (tab == _nowTab)
            {
                return; // 現在のタブと同じだったらスルー
            }
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_POPUP_TAB_BTN);
            _nowTab = tab;
            SetTabEnabled(_nowTab);

            PlayerRanking playerRanking = SingletonBase<PlayerData>.Instance.PlayerRanking;
            int rankingType = playerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            string rankingUid = playerRanking.GetLatestRankingUid(rankingType); // 各ゲームの最新のを送る
            // With a latest uid, the popup data is fetched from the server and rendered in
            // OnReplyGetPopupDataByUid; the tab highlight switches at once, but the list waits for
            // the reply.
            if (!string.IsNullOrEmpty(rankingUid))
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("ranking_uid", rankingUid);
                string jsonStr = JsonConvert.SerializeObject(param);

                // RPCでランキングデータを所得。
                RpcSender.RankingServerCmd(ERankingCmd.GetPopupDataByUid, jsonStr);
            }
            else
            {
                // Without a uid, the cache is rendered directly: an empty string is passed on as
                // it is, and a null becomes the latest-uid lookup again.
                SetRankData(rankingUid); //ranking_uidがないのは、その種別のランキングデータが存在しないとき
            }
        }

        // ランキングボタンをタップ。
        private void OnRankListBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_POPUP_RANK_LIST_BTN);
            
            // Requests ranking data for the current game and tab type; the reply in
            // OnReplyGetRankingDataByGame then hands over to the rank list page.
            int rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("game_type", PlayerRanking.Game.ToString());
            param.Add("ranking_type", rankingType.ToString());
            string jsonStr = JsonConvert.SerializeObject(param);
            RpcSender.RankingServerCmd(ERankingCmd.GetRankingData, jsonStr);
        }
        
        // 報酬ボタンをタップ。
        private void OnRewardListBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_POPUP_REWARD_LIST_BTN);

            // Hides first; once the close tween ends, the ranking panel opens the reward list for
            // the same tab.
            Hide(() => {
                PanelRanking panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRewardList(_nowTab); // タブに紐づく報酬シートを開かせたいので、
            });
        }
        
        private void OnReplyGetPopupDataByUid(RankingEvent e)
        {
            // The ranking uid is taken from the second reply parameter.
            string rankingUid = e.paramsList[1].ToString();
            SetRankData(rankingUid);
        }

        private void OnReplyGetRankingDataByGame(RankingEvent e)
        {
            // Closes this popup and then opens the full rank list on the tab that was active.
            Hide(() => {
                PanelRanking panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRankList(_nowTab); // タブに紐づくランキングを開かせたいので、
            });
        }
        #endregion
    }
}
