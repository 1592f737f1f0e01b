/*
 * Shows a paged, full ranking list for one game tab: the player's own row, the top three in
 * dedicated slots, and the remaining entries in grid rows cloned on demand from the first row.
 * Show picks a tab, sets the current page to the number of rankings known for that tab's type, and
 * renders. The arrows step the page and the tabs reset it, each going through GetRankData, which
 * either asks the ranking server or renders from the PlayerRanking cache. Server replies return
 * through OnReplyGetRankData, which renders the uid they carry, and the title bar's left button is
 * rebound on Show to close this page and return to the ranking top page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Util;
using Game.Project;
using Game.RpcImplement;
using Newtonsoft.Json;
using Game.Form.Table;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Common;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;

namespace Game.Gui.Component
{
    /// <summary>
    /// ランキング一覧画面の UI。
    /// </summary>
	public class UiRankingRankList : MonoBehaviour
	{
        const string TIME_FORMAT = "yyyy/MM/dd HH:mm";
        const string TAB_SPRITE_NAME_DISABLED = "BTN_Paging1"; // BTN_Paging1
        const string TAB_SPRITE_NAME_ENABLED = "BTN_Paging2"; // BTN_Paging2
        /// <summary>
        /// The tab lists are indexed by tab - 1, while the buttons are told apart by GameObject
        /// name.
        /// </summary>
        [SerializeField] private List<UIButton> _tabBtns; // RankingPopup の TabBtn
        [SerializeField] private List<UILabel> _tabLabels; // RankingPopup の TabLabel
        [SerializeField] private List<UISprite> _tabBackgroundSprites; // RankingPopup の TabBackgroundSprite
        [SerializeField] private UIScrollView _scrollView; // RankingRankList の ScrollView
        [SerializeField] private UILabel _rankTitleLabel; // RankingRankList の RankTitleLabel
        [SerializeField] private UILabel _nameTitleLabel; // RankingRankList の NameTitleLabel
        [SerializeField] private UILabel _scoreTitleLabel; // RankingRankList の ScoreTitleLabel
        [SerializeField] private UILabel _timeLabel; // RankingRankList の TimeLabel
        [SerializeField] private UISprite _arrowLeftSprite; // RankingRankList の ArrowLeftSprite
        [SerializeField] private UISprite _arrowRightSprite; // RankingRankList の ArrowRightSprite
        [SerializeField] private UIPlayTween _uiPlayTween; // RankingPopup の UiPlayTween
        /// <summary>
        /// Parent of all list rows: InitScrollView collects the rows already under it, and
        /// SetRankData parents new clones here.
        /// </summary>
        [SerializeField] private GameObject _itemsParent; // RankItems の親 の ScrollView の item(enabled false で置いてピッチをしたい)
        /// <summary>
        /// Slots for ranks 1 to 3, filled from list positions 0 to 2.
        /// </summary>
        [SerializeField] private List<UiRankingRankListTopInfo> _top3InfoList; // RankItems の Top3Info
        [SerializeField] private UIGrid _uiGrid; // RankItems の Grid

        private int _nowTab; // 現在のタブ
        /// <summary>
        /// Page number passed to GetRankingUidFromHistory; Show and tab switches set it to the
        /// count of rankings for the type, and the arrows move it by one.
        /// </summary>
        private int _nowRankingPage; // 今のpageが何位にあたるかの値
        /// <summary>
        /// Element 0 is the player's own row, and elements 1 onward show entries from the fourth
        /// list position on. The list only grows: clones are never destroyed.
        /// </summary>
        private List<GridItemRankingRankListRank> _gridItemList; // GridItemRankingRankListRankの配列

        void Awake()
        {
            if (ZENROTOR.RunLua)
            {
                return;
            }

            for (int i = 0, cnt = _tabBtns.Count; i < cnt; i++)
            {
                NGUITools.AddMissingComponent<UJUIEventListener>(_tabBtns[i].gameObject).onClick = OnTabBtnClick;
            }

            NGUITools.AddMissingComponent<UJUIEventListener>(_arrowLeftSprite.gameObject).onClick = OnArrowLeftClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_arrowRightSprite.gameObject).onClick = OnArrowRightClick;

            // Skipped along with the handlers when ZENROTOR.RunLua is set, so _gridItemList stays
            // null in that case.
            InitScrollView();
        }

        void OnDestroy()
        {
            if (ZENROTOR.RunLua)
            {
                return;
            }

            RemoveRpcListener();
        }

        public void Show(EventDelegate.Callback finishCb = null)
        {
            Show(1, finishCb);
        }

        public void Show(int tab, EventDelegate.Callback finishCb = null)
        {
            // Only tabs 1 to 3 are accepted; anything else is logged and replaced by 1.
            if (tab <= 0 || tab >= 4)
            {
                TitanUtil.Log.Warn("tab range is 1 ~ 3, but got {0}", tab);
                tab = 1;
            }

            // Listeners are in place before rendering or any later request, so server replies
            // reach OnReplyGetRankData.
            AddRpcListener();

            _nowTab = tab;
            int rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            // The starting page is the ranking count for the type, which SetArrowBtn treats as the
            // last page, so the right arrow is hidden.
            _nowRankingPage = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingCountByRankingType(rankingType);

            // Rebinds the shared title bar's left button to this page each time it is shown.
            SetTitleLink();
            SetTitle();
            SetTabLabel();
            SetTabEnabled(_nowTab);
            PlayTweener(true, finishCb);
            // With no uid, SetRankData uses the latest ranking of the tab's type.
            SetRankData();
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            RemoveRpcListener();
            PlayTweener(false, finishCb);
        }

        #region ボタン関連
        // 矢印ボタンタップ。
        private void OnArrowLeftClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_LIST_LEFT_ARROW_BTN);
            // There is no bound check here; after each render, SetArrowBtn hides the left arrow at
            // page 1 and the right arrow at the last page.
            _nowRankingPage--;
            SetSpecifedRankData();
        }

        // 矢印ボタンタップ。
        private void OnArrowRightClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_LIST_RIGHT_ARROW_BTN);
            _nowRankingPage++;
            SetSpecifedRankData();
        }

        // 各ゲームタブをタップ。
        private void OnTabBtnClick(UnityEngine.Object e)
        {
            int tab = Convert.ToInt32(e.name.Replace("btn_game", string.Empty));
            if (tab == _nowTab)
            {
                return; // 現在のタブと同じだったらスルー
            }
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_LIST_TAB_BTN);

            _nowTab = tab;
            SetTabEnabled(_nowTab);
            PlayerRanking playerRanking = SingletonBase<PlayerData>.Instance.PlayerRanking;
            int rankingType = playerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            string rankingUid = playerRanking.GetLatestRankingUid(rankingType); // 各ゲームの最新のを送る

            // A tab switch always returns to the newest page.
            _nowRankingPage = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingCountByRankingType(rankingType);
            GetRankData(rankingUid);
        }

        private void OnReplyGetRankData(RankingEvent e)
        {
            // The ranking uid is read from the second reply parameter.
            string rankingUid = e.paramsList[1].ToString();
            SetRankData(rankingUid);
        }

        // クライアントが持っているかの判定
        private void GetRankData(string rankingUid)
        {
            // Only a non-empty uid that PlayerRanking reports as needing server data is sent to
            // the server, and the reply re-enters through OnReplyGetRankData. Every other case
            // renders at once, including a null uid, which falls back to the latest ranking.
            if (!string.IsNullOrEmpty(rankingUid) && SingletonBase<PlayerData>.Instance.PlayerRanking.IsNeedGetRankDataFromServer(rankingUid))
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("ranking_uid", rankingUid);
                string jsonStr = JsonConvert.SerializeObject(param);
                // RPCでランキングデータを所得。
                RpcSender.RankingServerCmd(ERankingCmd.GetRankDataByUid, jsonStr);
            }
            else
            {
                SetRankData(rankingUid);
            }
        }

        private void SetSpecifedRankData()
        {
            PlayerRanking playerRanking = SingletonBase<PlayerData>.Instance.PlayerRanking;
            int rankingType = playerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            // Looks up the uid of this page's ranking in the history for the type.
            string rankingUid = playerRanking.GetRankingUidFromHistory(rankingType, _nowRankingPage);
            GetRankData(rankingUid);
        }

        private void SetTimeLabel(string rankingUid)
        {
            // Cleared first, so a null uid leaves the period empty.
            _timeLabel.text = string.Empty;
            if (rankingUid == null)
            {
                return;
            }

            RankingData rankingData = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingData(rankingUid);
            // Start and end are unix timestamps converted to local time, formatted with
            // TIME_FORMAT and joined with " ~ ".
            DateTime startDateTime =
                GameTime.instance.UnixTimeStampToDateTime(rankingData.StartTime); // LocalTime
            DateTime endDateTime = GameTime.instance.UnixTimeStampToDateTime(rankingData.EndTime); // LocalTime
            string startTimeStr = startDateTime.ToString(TIME_FORMAT); // 指定の文字列フォーマットに直す
            string endTimeStr = endDateTime.ToString(TIME_FORMAT); // 指定の文字列フォーマットに直す
            _timeLabel.text = startTimeStr + " ~ " + endTimeStr;
        }

        private void SetTitle()
        {
            _rankTitleLabel.text = DefString.GetString(3416);
            _nameTitleLabel.text = DefString.GetString(3417);
            _scoreTitleLabel.text = DefString.GetString(3418);
        }

        private void InitScrollView()
        {
            // Rows already placed under the parent; the first must be the player's own row, since
            // SetMineRank writes index 0 and clones copy it.
            GridItemRankingRankListRank[] items = _itemsParent.GetComponentsInChildren<GridItemRankingRankListRank>();
            _gridItemList = new List<GridItemRankingRankListRank>();
            for (int i = 0, cnt = items.Length; i < cnt; i++)
            {
                _gridItemList.Add(items[i]);
            }
        }

        private void SetRankData(string rankingUid = null)
        {
            // Type 0 means no ranking for this tab, so nothing is rendered or reset.
            int rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            if (rankingType == 0)
            {
                TitanUtil.Log.Debug("ranking type not found, game:{0}, tab:{1}.", PlayerRanking.Game, _nowTab);
                return;
            }

            if (rankingUid == null)
            {
                rankingUid = SingletonBase<PlayerData>.Instance.PlayerRanking.GetLatestRankingUid(rankingType);
            }

            List<PlayerRedisData> rankList = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankData(rankingUid) ??
                                        new List<PlayerRedisData>();

            // データ件数分追加でインスタンス化
            int count = (rankList.Count - 3) - (_gridItemList.Count - 1);
            for (int i = 0; i < count; i++)
            {
                // Clones copy row 0 and are reparented with scale reset to one, so they match the
                // existing rows in the grid.
                GameObject rank = Instantiate(_gridItemList[0].gameObject);
                rank.transform.parent = _itemsParent.transform;
                rank.transform.localScale = Vector3.one;
                GridItemRankingRankListRank rankItem = rank.GetComponent<GridItemRankingRankListRank>();
                _gridItemList.Add(rankItem);
            }

            // 一度毎回すべてのUIを無効化
            ResetUi();
            
            // The own row is written and shown, then the top three and the other rows; the period
            // label is set after ResetUi cleared it.
            SetMineRank(rankingUid);
            SetTop3Rank(rankList);
            SetOthersRank(rankList);
            SetMineRank(rankingUid);
            SetTimeLabel(rankingUid);
            SetArrowBtn(rankingType);

            // The grid is laid out again for the rows just activated, then the scroll view is
            // moved back to its start.
            _uiGrid.Reposition();
            _scrollView.ResetPosition();
        }

        // 矢印ボタンをリセット
        private void ResetArrowBtn()
        {
            _arrowRightSprite.gameObject.SetActive(true);
            _arrowLeftSprite.gameObject.SetActive(true);
        }

        private void SetArrowBtn(int rankingType)
        {
            ResetArrowBtn();
            
            int count = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingCountByRankingType(rankingType);
            // Example: with count 3, page 3 hides the right arrow and page 1 hides the left; with
            // count 1 both arrows are hidden.
            if (_nowRankingPage + 1 > count) // 次が無い場合
            {
                _arrowRightSprite.gameObject.SetActive(false);
            }
            
            if (_nowRankingPage - 1 <= 0) // 前がない場合
            {
                _arrowLeftSprite.gameObject.SetActive(false);
            }
        }

        // 自分の順位情報セット
        private void SetMineRank(string rankingUid)
        {
            int charNo = SingletonBase<PlayerData>.Instance.Role.CharNo;
            string name = SingletonBase<PlayerData>.Instance.Info.Nickname;
            int rank = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRank(rankingUid);
            long score = SingletonBase<PlayerData>.Instance.PlayerRanking.GetScore(rankingUid);

            _gridItemList[0].SetMineInfo(name, rank, charNo, score);
            _gridItemList[0].gameObject.SetActive(true);
        }

        // 1 ~ 3 位の順位情報セット
        private void SetTop3Rank(IList<PlayerRedisData> list)
        {
            // Fills up to three entries; unused slots stay as ResetUi left them.
            int setCnt = list.Count > 3 ? 3 : list.Count; // リストの数が3以下でも対応
            for (int i = 0; i < setCnt; i++)
            {
                _top3InfoList[i].SetInfo(list[i]);
            }
        }

        // 4 位から通常の順位情報セット
        private void SetOthersRank(IList<PlayerRedisData> list)
        {
            if (list.Count <= 3)
            {
                return;
            }
            for (int i = 3, cnt = list.Count; i < cnt; i++)
            {
                // List index i maps to row i - 2, so the fourth entry (i = 3) goes to row 1, right
                // after the own row at 0.
                int idx = i - 2; // -3 , -1  EX  4 - 2 => 2、アイテムの配列の順番はTOP3INFOより後ろにあるので。
                _gridItemList[idx].SetInfo(list[i]);
                _gridItemList[idx].gameObject.SetActive(true);
            }
        }
        
        // UI要素をすべて無効
        private void ResetUi()
        {
            int cnt = _top3InfoList.Count;
            for(int i = 0; i < cnt ; i++)
            {
                _top3InfoList[i].Reset();
            }

            cnt = _gridItemList.Count;
            // Starts at 1, so the player's row stays active while every other row is cleared and
            // hidden.
            for(int i = 1; i < cnt ; i++) // 自分の情報は非表示にしない。他も非表示にする。
            {
                _gridItemList[i].Reset();
                _gridItemList[i].gameObject.SetActive(false);
            }

            _timeLabel.text = String.Empty;
        }

        // タブの表示を切り替え。
        private void SetTabEnabled(int tab)
        {
            int index = tab - 1;
            for (int i = 0, cnt = _tabBackgroundSprites.Count; i < cnt; i++)
            {
                _tabBackgroundSprites[i].spriteName = index == i ? TAB_SPRITE_NAME_ENABLED : TAB_SPRITE_NAME_DISABLED;
            }
        }

        private void SetTabLabel()
        {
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
  			// lock taken here while the tween plays.
  			string lockKeyString = "RankingRankList" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

			// Added as one-shot, so each Show or Hide contributes a single action that sets the
			// active state for the direction and releases the lock; the caller's callback runs
			// after it.
			EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate.Callback(() => {
  				gameObject.SetActive(isForward);
  				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
  			}), true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        private void SetTitleLink()
        {
            // Replaces whatever left-button callback the title bar held before.
            SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
        }

        private void TitleLeftBtnAction()
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_LIST_BACK_BTN);
            // Returns to the ranking top page after the close tween ends.
            Hide(() =>
            {
                PanelRanking panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRankTopPage();
            });
        }

        private void AddRpcListener()
        {
            // Replies to rank-data requests arrive under this key and are rendered by
            // OnReplyGetRankData.
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(PlayerRanking.ReplyEventKey.GetRankDataByGame, OnReplyGetRankData);
        }

        private void RemoveRpcListener()
        {
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(PlayerRanking.ReplyEventKey.GetRankDataByGame, OnReplyGetRankData);
        }
        #endregion
    }
}
