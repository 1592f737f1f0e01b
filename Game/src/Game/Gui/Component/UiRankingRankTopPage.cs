/*
 * Drives the ranking top page. Show sets the button labels and takes over the title bar's back
 * button. It then builds one tab per game type in the scroll view, picks the current tab from
 * PlayerRanking.Game, fills the king cards with each ranking type's top entry, and plays the in
 * tween. While the scroll view fills its cells, three dictionaries link a tab's index, its
 * Transform instance ID and its background sprite, so clicks and highlighting can go from object
 * to index and back. A tab click writes the chosen game type back to PlayerRanking.Game and
 * refills the cards. The rank list button sends a server command and switches page only when the
 * ranking event replies; the reward list and back buttons hide first and switch from the tween's
 * finish callback.
 */
using Game.Common;
using Game.Form.Table;
using Game.Project.Definition;
using Game.Project.Player;
using Game.RpcImplement;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Data;
using Game.Core.Util;
using Game.Core.Scene;

namespace Game.Gui.Component
{
    /// <summary>ランキング トップページ UI クラスです。</summary>
    public class UiRankingRankTopPage : MonoBehaviour
    {
        // -------------------
        // define

        /// <summary>タブ ボタンの off 状態のスプライト名です。</summary>
        private const string TAB_SPRITE_NAME_DISABLED = "BTN_Paging1";

        /// <summary>タブ ボタンの on 状態のスプライト名です。</summary>
        private const string TAB_SPRITE_NAME_ENABLED = "BTN_Paging2";

        // -------------------
        // field

        /// <summary>タブ ボタンのスクロール ビュー。</summary>
        [SerializeField]
        private UjScrollView _tabBtnScrollView;

        /// <summary>ランキング一覧ボタンのラベル。</summary>
        [SerializeField]
        private UILabel _rankListBtnLabel;

        /// <summary>報酬一覧ボタンのラベル。</summary>
        [SerializeField]
        private UILabel _rewardListBtnLabel;

        /// <summary>ランキング一覧ボタン。</summary>
        [SerializeField]
        private UIButton _rankListBtn;

        /// <summary>報酬一覧ボタン。</summary>
        [SerializeField]
        private UIButton _rewardListBtn;

        /// <summary>[i] ボタン。</summary>
        [SerializeField]
        private UIButton _infoBtn;

        /// <summary>トゥイーマー。</summary>
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>キング情報リスト</summary>
        [SerializeField]
        private List<UiRankingRankTopPageKingInfo> _kingInfoList;

        /// <summary>現在のタブのインデックス。</summary>
        private int _nowTabIndex;

        /// <summary>インスタンス ID によるタブのインデックス。键:instanceID、值:tabIndex</summary>
        private Dictionary<int, int> _tabIndexByInstanceId;

        /// <summary>インスタンス ID によるタブの背景。键:instanceID、值:tabBG</summary>
        private Dictionary<int, UISprite> _tabBgByInstanceId;

        /// <summary>インスタンス ID によるタブのインデックス。键:tabIndex、值:instanceID</summary>
        private Dictionary<int, int> _instanceIdByTabIndex;

        // -------------------
        // method

        private void Awake()
        {
            // When ZENROTOR.RunLua is set the method returns before any setup, so the dictionaries
            // stay null and no button gets a click handler.
            if (ZENROTOR.RunLua)
                return;

            // -1 marks that no tab is chosen yet; Show replaces it before any tab can be clicked.
            _nowTabIndex = -1;
            _tabIndexByInstanceId = new Dictionary<int, int>();
            _tabBgByInstanceId = new Dictionary<int, UISprite>();
            _instanceIdByTabIndex = new Dictionary<int, int>();

            // onClick is assigned rather than added to, so each button keeps exactly one handler.
            _rankListBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnRankListBtnClick;
            _rewardListBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnRewardListBtnClick;
            _infoBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnInfoBtnClick;
        }

        private void OnDestroy()
        {
            if (ZENROTOR.RunLua)
                return;

            // The ranking-event handler is otherwise removed only when the reply arrives, so it is
            // dropped here in case the page goes away while a rank list request is still pending.
            this.RemoveRpcListener();
        }

        /// <summary>
        /// サブページを表示します。
        /// </summary>
        /// <param name="finishCb">トゥイーマー終了時のコールバックです。</param>
        public void Show(EventDelegate.Callback finishCb = null)
        {
            // Written on every Show, not only the first.
            ClientPrefs.RankingPanelOpened = 1;
            this.SetBtnsText();
            this.SetTitleLink();
            this.SetTop1Data();
            // Tabs must exist before SetFocusTab and SetTabEnabled run, because both read the
            // dictionaries this call fills.
            this.SetTabBtns();
            // PlayerRanking.Game is taken as one-based here: game 3 gives tab index 2, and a game
            // of 0 or less is clamped to the first tab on the next line.
            _nowTabIndex = PlayerRanking.Game - 1;
            _nowTabIndex = (_nowTabIndex < 0) ? 0 : _nowTabIndex;
            this.SetFocusTab();
            this.SetTabEnabled();
            // The tween starts last, after all content is set; its finish callback releases the
            // input lock taken for it.
            this.PlayTweener( true, finishCb );
        }

        /// <summary>
        /// サブページを非表示にします。
        /// </summary>
        /// <param name="finishCb">トゥイーマー終了時のコールバックです。</param>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            this.PlayTweener( false, finishCb );
        }

        /// <summary>
        /// ゲーム別ランキングデータの応答受信処理です。
        /// </summary>
        /// <param name="e">引数です。</param>
        private void OnReplyGetRankingDataByGame(RankingEvent e)
        {
            // The listener is removed first so a repeated ranking event cannot hide the page or
            // open the rank list a second time.
            this.RemoveRpcListener();

            // PanelRanking opens the rank list on its first tab only after this page's out tween
            // has finished.
            this.Hide(() =>
            {
                var panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRankList(1);
            });
        }

        /// <summary>
        /// タブ ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="e">クリックされたゲーム オブジェクトです。</param>
        private void OnTabBtnClick(GameObject e)
        {
            // SetTabBtns keys the maps by the cell Transform's instance ID, so the lookup must
            // also use the Transform and not the GameObject; an unknown ID falls back to tab 0.
            var instanceId = e.transform.GetInstanceID();
            var index = _tabIndexByInstanceId.ContainsKey(instanceId) ? _tabIndexByInstanceId[instanceId] : 0;
            // Clicking the tab already shown does nothing, not even a trace log.
            if (index == _nowTabIndex)
            {
                return;
            }
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_TOP_PAGE_TAB_BTN);

            // The highlight follows _nowTabIndex. PlayerRanking.Game is updated before
            // SetTop1Data, which reads it to choose the ranking types of the new game.
            _nowTabIndex = index;
            this.SetTabEnabled();
            PlayerRanking.Game = SingletonBase<PlayerData>.Instance.PlayerRanking.GetGameTypeByIndex(_nowTabIndex);
            this.SetTop1Data();

        }

        /// <summary>
        /// [i] ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="e">クリックされたゲーム オブジェクトです。</param>
        private static void OnInfoBtnClick(GameObject e)
        {
            // Shows the rules text in a scrollable message box with a single confirm button.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_TOP_PAGE_RULE_BTN);
            var str = DefString.GetString(3421);

            List<PopupBtnData> btnsData = new List<PopupBtnData>() { new PopupBtnData(DefString.Confirm) };
            QueryData popUpData = new QueryData();
            popUpData.SetBtn(btnsData);
            popUpData.SetContent(str);
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithScrollBar(popUpData);
        }

        /// <summary>
        /// ランキング一覧ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="e">クリックされたゲーム オブジェクトです。</param>
        private void OnRankListBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_TOP_PAGE_RANK_LIST_BTN);
            // The request carries the current game and its first ranking type as a JSON object
            // with two string fields, for example game 2 and ranking type 5 become game_type "2"
            // and ranking_type "5".
            var firstRankingType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetFirstRankingTypeByGame(PlayerRanking.Game);
            var dictionay = new Dictionary<string, string>()
            {
                { "game_type", PlayerRanking.Game.ToString() },
                { "ranking_type", firstRankingType.ToString() },
            };
            var json = JsonConvert.SerializeObject(dictionay);
            // The listener is registered before the command is sent, so the reply cannot come in
            // before anyone is listening; OnReplyGetRankingDataByGame removes it again.
            this.AddRpcListener();
            RpcSender.RankingServerCmd(3, json);
        }

        /// <summary>
        /// 報酬一覧ボタンがクリックされた時に呼ばれます。
        /// </summary>
        /// <param name="e">クリックされたゲーム オブジェクトです。</param>
        private void OnRewardListBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_TOP_PAGE_REWARD_LIST_BTN);

            // The reward list opens on its first tab only after this page's out tween finishes.
            this.Hide(() =>
            {
                var panel = SingletonBase<PanelManager>.Instance.GetPanel<PanelRanking>("panel_ranking");
                panel.OpenRewardList(1);
            });
        }

        /// <summary>タブ ボタンを登録します。</summary>
        private void SetTabBtns()
        {
            // The view is repositioned before SetContent, whose callback then fills each cell from
            // its Transform and index.
            _tabBtnScrollView.Reposition(null);
            var viewCount = SingletonBase<PlayerData>.Instance.PlayerRanking.GetGameTypeCount();
            _tabBtnScrollView.SetContent(viewCount, (Transform obj, int index) =>
            {
                var ranking = SingletonBase<PlayerData>.Instance.PlayerRanking;
                // Child 0 of each cell is the game icon and child 1 the tab background;
                // GetAddComponent supplies a UISprite when one is missing.
                var iconSprite = obj.GetChild(0).GetAddComponent<UISprite>();
                var tabSprite = obj.GetChild( 1 ).GetAddComponent<UISprite>();
                var gameType = ranking.GetGameTypeByIndex(index);
                obj.name = index.ToString();
                obj.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnTabBtnClick;
                iconSprite.spriteName = ranking.GetIconNameByGameType(gameType);
                iconSprite.MakePixelPerfect();
                // This first highlight compares game types directly; SetTabEnabled later repaints
                // every background from _nowTabIndex.
                tabSprite.spriteName = (PlayerRanking.Game == gameType) ? TAB_SPRITE_NAME_ENABLED : TAB_SPRITE_NAME_DISABLED;
                // Cells can be refilled on later Shows, so each map entry is overwritten when
                // present; Dictionary.Add alone would throw on the duplicate key.
                var instanceId = obj.GetInstanceID();
                if (_tabIndexByInstanceId.ContainsKey(instanceId))
                {
                    _tabIndexByInstanceId[instanceId] = index;
                }
                else
                {
                    _tabIndexByInstanceId.Add(instanceId, index);
                }
                if (_tabBgByInstanceId.ContainsKey(instanceId))
                {
                    _tabBgByInstanceId[instanceId] = tabSprite;
                }
                else
                {
                    _tabBgByInstanceId.Add(instanceId, tabSprite);
                }
                if (_instanceIdByTabIndex.ContainsKey(index))
                {
                    _instanceIdByTabIndex[index] = instanceId;
                }
                else
                {
                    _instanceIdByTabIndex.Add(index, instanceId);
                }
            }, false);
        }

        /// <summary>
        /// タブのうちの現在のタブを強調表示します。
        /// </summary>
        private void SetFocusTab()
        {
            // Only tabs past the third cause a scroll. With _nowTabIndex 4, focusTabIndex is 5 and
            // the offset is 2; with a cellWidth of 100 and a momentumAmount of 35, diff is 2*100 -
            // 50 + 35 = 185, and the view moves by -185 on x.
            var focusTabIndex = _nowTabIndex + 1;
            if (focusTabIndex > 3)
            {
                var offset = focusTabIndex - 3;
                var diff = offset * _tabBtnScrollView.cellWidth; // 手持ち数からグリッドの幅を求める
                diff -= (_tabBtnScrollView.cellWidth * 0.5f); // 半分分ずらす。
                diff += _tabBtnScrollView.momentumAmount; // モメンタム分を足す。広めにとって切れないように
                diff = diff * -1.0f;  // オブジェクトを左に動かすので逆にする
                var vec = new Vector3(diff, 0.0f, 0.0f);
                _tabBtnScrollView.MoveRelative(vec);
            }
        }

        /// <summary>
        /// ボタンに文字列を設定したします。
        /// </summary>
        private void SetBtnsText()
        {
            _rankListBtnLabel.text = DefString.GetString(3419);
            _rewardListBtnLabel.text = DefString.GetString(3420);
        }

        /// <summary>
        /// タブの有効/無効を有効にします。
        /// </summary>
        private void SetTabEnabled()
        {
            // With no entry for the current index the ID 0 is used, and every background whose key
            // differs from it is drawn in the off state.
            var instanceId = _instanceIdByTabIndex.ContainsKey(_nowTabIndex) ? _instanceIdByTabIndex[_nowTabIndex] : 0;
            foreach (var e in _tabBgByInstanceId)
            {
                var id = e.Key;
                var sprite = e.Value;
                sprite.spriteName = (instanceId == id) ? TAB_SPRITE_NAME_ENABLED : TAB_SPRITE_NAME_DISABLED;
            }
        }

        /// <summary>
        /// Top1のパネルをリセットします。
        /// </summary>
        private void ResetTop1Data()
        {
            // Every card is cleared first, so cards beyond the current game's ranking types stay
            // blank.
            for( int i = 0, iMax = _kingInfoList.Count; i < iMax; ++i )
            {
                _kingInfoList[ i ].Reset();
            }
        }

        /// <summary>
        /// Top1のパネルを作成します。
        /// </summary>
        private void SetTop1Data()
        {
            this.ResetTop1Data();
            var rankingTypes = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTypesByGame(PlayerRanking.Game);
            // Cards are matched by position in the game's ranking type list, so _kingInfoList must
            // hold at least as many cards as the game has ranking types.
            for (int no = 0; no < rankingTypes.Count; no++)
            {
                var name = string.Empty;
                var amount1 = string.Empty;
                var amount2 = string.Empty;
                var roleId = 0;
                // Kept in the second line when the win rate is 0, that is with no games played or
                // no wins.
                var countText = " --- ";
                var rankingType = rankingTypes[no];
                var topData = SingletonBase<PlayerData>.Instance.PlayerRanking.GetRankingTopDataByRankingType(rankingType);
                // With no top entry the card keeps an empty name and empty amounts and role ID 0,
                // which SetIcon ignores, so the icon stays as Reset left it.
                if (topData != null)
                {
                    var format = PanelRanking.GetCountingStringFormatByRankingType(rankingType);
                    amount1 = string.Format(format, topData.Score);
                    var gameType = SingletonBase<PlayerData>.Instance.PlayerRanking.GetGameTypeByRankingType(rankingType);
                    // Only game type 1 gets a second line with a win rate; for other games amount2
                    // stays empty.
                    if (gameType == 1)
                    {
                        var format2 = DefString.GetString(3424);
                        var rate = GetMjWinRate(topData);
                        if (0 < rate)
                        {
                            // The rate goes in as a bare number, such as 38; the format string
                            // adds any surrounding text.
                            countText = rate.ToString();
                        }
                        amount2 = string.Format(format2, countText);
                    }
                    name = topData.Name;
                    roleId = topData.RoleId;
                }
                _kingInfoList[no].SetName(name);
                _kingInfoList[no].SetString1(amount1);
                _kingInfoList[no].SetString2(amount2);
                _kingInfoList[no].SetTitleSprite(rankingType);
                _kingInfoList[no].SetTitleBackgroundSprite(rankingType);
                _kingInfoList[no].SetIcon(roleId);
            }
        }

        /// <summary>
        /// 麻雀の勝率 (%) を取得します。
        /// </summary>
        /// <param name="data">プレイヤーのデータです。</param>
        private static int GetMjWinRate(PlayerRedisData data)
        {
            // Draws count toward the total. 7 wins, 9 losses and 2 draws give 700 / 18 = 38 after
            // integer division. With no games, 0 is returned before any division by zero.
            var total = data.MjWinCount + data.MjLoseCount + data.MjDrawCount;
            if (total == 0)
            {
                return 0;
            }
            var rate = data.MjWinCount * 100 / total;
            return rate;
        }

        /// <summary>
        /// メインのアニメーション
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // In and out use different lock keys, so a Hide started during Show's tween takes its
            // own lock; each key is released by its own finish callback.
            var lockKeyString = "RankingRankTopPage" + (isForward?"(in)":"(out)");
            SingletonBase<LockManager>.Instance.LockAll( lockKeyString );

            var lcFinishCb = new EventDelegate.Callback(() =>
            {
                // The page becomes inactive only once the out tween has ended.
                this.gameObject.SetActive(isForward);
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            });
            // The last argument true makes the delegate one-shot, so it fires once and does not
            // pile up across repeated Show and Hide calls.
            EventDelegate.Add( _uiPlayTween.onFinished, lcFinishCb, true );
            if ( finishCb != null )
            {
                // The caller's callback is added after the internal one, so it runs after the
                // active state and the lock have been updated.
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Group 0 holds the tweens for showing and group 1 those for hiding.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        /// <summary>
        /// タブのタイトルリンクを設定します。
        /// </summary>
        private void SetTitleLink()
        {
            // The title bar keeps a single back callback, so the page that called this last owns
            // the back button.
            SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = this.TitleLeftBtnAction;
        }

        /// <summary>
        /// [←] ボタンがクリックされた時に呼ばれます。
        /// </summary>
        private void TitleLeftBtnAction()
        {
            // Hide then closes the current sub scene from the tween's finish callback, which
            // returns to the main page.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.RANKING_RANK_TOP_PAGE_BACK_BTN);
            // メインページへ戻る。
            this.Hide(SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene);
        }

        /// <summary>
        /// サーバに送信した RPC のリスナーを登録します。
        /// </summary>
        private void AddRpcListener()
        {
            // Pairs with RemoveRpcListener, which must pass the same event type and method to
            // detach it.
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.AddListener(PlayerRanking.RankingRpcType.RankingDataByGame, this.OnReplyGetRankingDataByGame);
        }

        /// <summary>
        /// サーバに送信した RPC のリスナーを解除します。
        /// </summary>
        private void RemoveRpcListener()
        {
            SingletonBase<PlayerData>.Instance.PlayerRanking.Event.RemoveListener(PlayerRanking.RankingRpcType.RankingDataByGame, this.OnReplyGetRankingDataByGame);
        }
    }
}
