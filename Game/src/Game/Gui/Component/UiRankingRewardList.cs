/*
 * Runs the reward list page. Up to three tabs stand for the ranking types of the current game, and
 * the scroll view lists the reward rows of the latest ranking of the chosen type. Show checks the
 * tab number and starts the in tween. It then sets the back button and labels, highlights the tab
 * and builds the list; tab clicks repeat the last two steps. Rows fetched from the ranking design
 * tables are kept in _itemList, which both row setup and the icon click handler index to find the
 * reward behind a clicked icon. Back hides the page and reopens the ranking top page.
 */
using Game.Form.Table;
using Game.Project.Definition;
using Game.Project.Player;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Data;
using Game.Core.Util;
using Game.Core.Scene;
using TitanUtil;

namespace Game.Gui.Component
{
    /// <summary>ランキング報酬一覧 UI クラスです。</summary>
    public class UiRankingRewardList : MonoBehaviour
    {
        // -------------------
        // define

        /// <summary>タブ ボタンの off 状態のスプライト名です。</summary>
        private const string TAB_SPRITE_NAME_DISABLED = "BTN_Paging1";

        /// <summary>タブ ボタンの on 状態のスプライト名です。</summary>
        private const string TAB_SPRITE_NAME_ENABLED = "BTN_Paging2";

        // -------------------
        // field




        /// <summary>タブのボタン一覧</summary>
        [SerializeField]
        private List<UIButton> _tabBtns;

        /// <summary>タブのラベル一覧</summary>
        [SerializeField]
        private List<UILabel> _tabLabels;

        /// <summary>タブのスプライト一覧</summary>
        [SerializeField]
        private List<UISprite> _tabBackgroundSprites;

        /// <summary>ランキングのラベル</summary>
        [SerializeField]
        private UILabel _rankTitleLabel;

        /// <summary>称号報酬のラベル</summary>
        [SerializeField]
        private UILabel _titleRewardTitleLabel;

        /// <summary>アイテム報酬のラベル</summary>
        [SerializeField]
        private UILabel _itemRewardTitleLabel;
        
        /// <summary>トゥイーマー。</summary>
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// Holds one GridItemRankingRewardListReward row per entry of _itemList.
        /// </summary>
        [SerializeField]
        private UjScrollView _scrollView;

        /// <summary>
        /// One-based tab number, 1 to 3 after Show's check; SetTabEnabled subtracts 1 for the
        /// sprite list, and SetRewardList passes it unchanged to GetRankingTypeByGame.
        /// </summary>
        private int _nowTab = 1;

        /// <summary>
        /// Row idx of the scroll view is entry idx here, which SetItem and IconBtnOnClick both rely
        /// on.
        /// </summary>
        private List<RankingRewardData> _itemList;


        // ====================================

        private void Awake()
        {
            if (ZENROTOR.RunLua)
                return;
            // Every tab button shares one handler, which tells the buttons apart by their object
            // name.
            var count = _tabBtns.Count;
            for (var i = 0; i < count; i++)
            {
                _tabBtns[i].gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnTabBtnClick;
            }
        }

        /// <summary>
        /// サブページを表示します。
        /// </summary>
        /// <param name="finishCb">トゥイーマー終了時のコールバックです。</param>
        public void Show(EventDelegate.Callback finishCb = null)
        {
            Show(1, finishCb);
        }

        /// <summary>
        /// サブページを表示します。
        /// </summary>
        /// <param name="tab">表示するタブです( 1 から 3 )。</param>
        /// <param name="finishCb">トゥイーマー終了時のコールバックです。</param>
        public void Show(int tab, EventDelegate.Callback finishCb = null)
        {
            // A tab outside 1 to 3, such as 0 or 4, is logged and replaced by 1 instead of being
            // rejected.
            if (tab <= 0 || 4 <= tab)
            {
                Log.Warn("tab range is 1 ~ 3, but got {0}", tab);
                tab = 1;
            }
            // Unlike the top page, the in tween starts before the labels and list are filled.
            this.PlayTweener( true, finishCb );
            this.SetTitleLink();
            SetTitleLabel();
            SetTabLabel();
            // _nowTab must be set before SetRewardList, which reads it to choose the ranking type.
            _nowTab = tab;
            SetTabEnabled(_nowTab);
            SetRewardList();
        }

        /// <summary>
        /// サブページを非表示にします。
        /// </summary>
        /// <param name="finishCb">トゥイーマー終了時のコールバックです。</param>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            this.PlayTweener(false, finishCb);
        }

        /// <summary>
        /// タブ ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="e">クリックされたゲーム オブジェクトです。</param>
        private void OnTabBtnClick(UnityEngine.Object e)
        {
            // Tab buttons must be named btn_game followed by their number: btn_game2 gives tab 2,
            // and a name with no number left makes Convert.ToInt32 throw.
            var tab = Convert.ToInt32(e.name.Replace("btn_game", string.Empty));

            // Clicking the tab already shown does nothing and logs no trace.
            if (_nowTab == tab)
            {
                return;
            }

            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_REWARD_LIST_TAB_BTN);

            _nowTab = tab;
            SetTabEnabled(_nowTab);
            SetRewardList();
        }

        /// <summary>
        /// アイコン ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="go">アイコンボタン</param>
        private void IconBtnOnClick(GameObject go)
        {
            // The icon's name must be item followed by a one-based position, so item2 selects
            // GetItems()[1].
            var xNo = Convert.ToInt32(go.name.Replace("item", string.Empty));

            // The Idx that SetItem stored on the parent row finds the reward entry this icon
            // belongs to.
            GridItemRankingRewardListReward gridPanelScript = go.transform.GetComponentInParent<GridItemRankingRewardListReward>();

            var itemCount = gridPanelScript.Idx;

            var rewardData = _itemList[itemCount];

            var itemDetail = rewardData.GetItems()[xNo - 1];

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
        }

        /// <summary>
        /// タイトル ラベルを設定します。
        /// </summary>
        private void SetTitleLabel()
        {
            _rankTitleLabel.text = DefString.GetString(3416);
            _titleRewardTitleLabel.text = DefString.GetString(3425);
            _itemRewardTitleLabel.text = DefString.GetString(3426);
        }

        /// <summary>
        /// 報酬リストを表示する
        /// </summary>
        private void SetRewardList()
        {
            // activeInHierarchy is false when the view or any parent is inactive, but only the
            // view's own flag is switched on here.
            if (this._scrollView.gameObject.activeInHierarchy == false)
            {
                this._scrollView.gameObject.SetActive(true);
            }
            var rankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypeByGame(PlayerRanking.Game, _nowTab);
            // Ranking type 0 means none was found for this game and tab; the method returns and
            // the list and _itemList stay as they were.
            if (rankingType == 0)
            {
                Log.Debug("cannot get ranking type, game:{0}, tab:{1}, type:{2}", PlayerRanking.Game, _nowTab, rankingType);
                return;
            }
            // Starts empty, so a missing ranking ID, design row or reward group gives an empty
            // list rather than the previous tab's rewards.
            _itemList = new List<RankingRewardData>();
            var rankingId = SingletonBase<PlayerData>.Instance.PlayerRanking.GetLatestRankingIdByRankingType(rankingType);
            if (rankingId != 0)
            {
                // Ranking ID 0 means no ranking. When the design row has a nonzero
                // reward_group_id, that ID selects the rows from RankingRewardDesignTable.
                var rankingData = SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<RankingDesignTable>().GetDesignData(rankingId);
                if(rankingData != null && rankingData.reward_group_id != 0)
                {
                    var rewardDesignTable = SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<RankingRewardDesignTable>();
                    var data = rewardDesignTable.GetRankingRewardData(rankingData.reward_group_id);
                    if (_itemList != null)
                    {
                        _itemList = data;
                    }
                }
            }

            _scrollView.Reposition(null);
            // The row count is _itemList.Count, and SetItem fills each row from its index.
            _scrollView.SetContent<GridItemRankingRewardListReward>(_itemList.Count, SetItem, false);
        }

        /// <summary>
        /// 報酬リストのアイテムを設定する
        /// </summary>
        private void SetItem(GridItemRankingRewardListReward gridItem, int idx)
        {
            var rewardData = _itemList[idx];

            // Idx is stored so IconBtnOnClick can go from a clicked icon back to this row's entry.
            gridItem.Idx = idx;
            gridItem.SetInfo(rewardData);
            // Handlers are assigned rather than added, so rows filled again keep one click handler
            // per icon.
            var uiEventListener1 = gridItem.UiItem1.gameObject.AddMissingComponent<UIEventListener>();
            uiEventListener1.onClick = this.IconBtnOnClick;
            var uiEventListener2 = gridItem.UiItem2.gameObject.AddMissingComponent<UIEventListener>();
            uiEventListener2.onClick = this.IconBtnOnClick;
        }

        /// <summary>
        /// タブの有効/無効を設定します。
        /// </summary>
        /// <param name="tab">値です。</param>
        private void SetTabEnabled(int tab)
        {
            // Tab 1 highlights sprite 0; every other sprite is drawn off.
            var focusTabIndex = tab - 1;
            var count = _tabBackgroundSprites.Count;
            for (var i = 0; i < count; i++)
            {
                _tabBackgroundSprites[i].spriteName = (focusTabIndex == i) ? TAB_SPRITE_NAME_ENABLED : TAB_SPRITE_NAME_DISABLED;
            }
        }

        /// <summary>
        /// タブにタイトルを設定します。
        /// </summary>
        private void SetTabLabel()
        {
            // Name IDs are read by position for each label, so the game's list must hold at least
            // as many entries as _tabLabels.
            var tabNames = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingNameIdByGame(PlayerRanking.Game);
            var count = _tabLabels.Count;
            for (var i = 0; i < count; i++)
            {
                _tabLabels[i].text = DefString.GetString(tabNames[i]);
            }
        }

        /// <summary>
        /// メインのアニメーション
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Works like the top page's tween: one lock key per direction, and one-shot finish
            // delegates that set the active state and unlock before the caller's callback runs.
            var lockKeyString = "RankingRewardList" + (isForward?"(in)":"(out)");
            SingletonBase<LockManager>.Instance.LockAll( lockKeyString );

            var lcFinishCb = new EventDelegate.Callback(() =>
            {
                this.gameObject.SetActive(isForward);
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            });
            EventDelegate.Add( _uiPlayTween.onFinished, lcFinishCb, true );
            if ( finishCb != null )
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        /// <summary>
        /// タブのタイトルリンクを設定します。
        /// </summary>
        private void SetTitleLink()
        {
            // Takes over the title bar's back button while this page is shown.
            SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = this.TitleLeftBtnAction;
        }

        /// <summary>
        /// [←] ボタンがクリックされた時に呼ばれます。
        /// </summary>
        private void TitleLeftBtnAction()
        {
            // The top page opens only after this page's out tween finishes.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_REWARD_LIST_BACK_BTN);
            this.Hide(() =>
            {
                var panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRankTopPage();
            });
        }
    }
}
