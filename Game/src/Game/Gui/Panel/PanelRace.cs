/*
 * Runs a tabbed race screen with five sheets: race info, rank, record, exchange and description.
 * Each sheet has its own tween group, and the top button bar has one more. A tab click plays the
 * old sheet's group out, then ShowSheet fills the new sheet. Race, rank and record sheets take a
 * "RaceTween" lock and send an RPC; the matching reply listener draws the sheet, plays its group
 * in and unlocks. Exchange and description draw at once from local race data. The exchange sheet
 * combines items through a material check, a backpack-space check, a confirm popup, an
 * ItemComposite RPC and a reply popup, with UI locks held across the round trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.RpcImplement;
using BackpackEvent = Game.Project.Player.Backpack.BackpackEvent;

namespace Game.Gui.Panel
{
    public class PanelRace : Core.Gui.Panel.PanelBase
    {
        /// <summary>
        /// Selects the visible sheet; NONE is only the initial value, and the switch statements log
        /// a warning for it in their default branches.
        /// </summary>
        public enum RaceWndType
        {
            NONE=0,
            RACE=1,
            RANK=2,
            RECORD=3,
            EXCHANGE=4,
            DESCRIPTION=5
        }

        [SerializeField] private UIPlayTween _playTweenTopBtn;
        [SerializeField] private UIPlayTween _playTweenRaceInfo;
        [SerializeField] private UIPlayTween _playTweenRank;
        [SerializeField] private UIPlayTween _playTweenRecord;
        [SerializeField] private UIPlayTween _playTweenExchange;
        [SerializeField] private UIPlayTween _playTweenDescription;

        [SerializeField] private UIButton _raceBtn;
        [SerializeField] private UIButton _rankBtn;
        [SerializeField] private UIButton _recordBtn;
        [SerializeField] private UIButton _exchangeBtn;
        [SerializeField] private UIButton _descriptionBtn;

        [SerializeField] private UISprite _raceBtnSp;
        [SerializeField] private UISprite _rankBtnSp;
        [SerializeField] private UISprite _recordBtnSp;
        [SerializeField] private UISprite _exchangeBtnSp;
        [SerializeField] private UISprite _descriptionBtnSp;

        [SerializeField] private UILabel _raceBtnName;
        [SerializeField] private UILabel _rankBtnName;
        [SerializeField] private UILabel _recordBtnName;
        [SerializeField] private UILabel _exchangeBtnName;
        [SerializeField] private UILabel _descriptionBtnName;

        [SerializeField] private UiRaceInfo _uiRaceInfo;
        [SerializeField] private UiRaceRank _uiRaceRank;
        [SerializeField] private UiRaceRecord _uiRaceRecord;
        [SerializeField] private UiRaceExchange _uiRaceExchange;
        [SerializeField] private UiRaceDescription _uiRaceDescription;
        [SerializeField] private UiRaceRewardInfo _uiRaceRewardInfo;

        [SerializeField] private UiPhotoItempopup _uiPhotoItempopup;

        /// <summary>
        /// The sheet being left, set by the click handlers so InnserSwitchType knows which tween
        /// group to play out.
        /// </summary>
        private RaceWndType _raceWndTypeOld = RaceWndType.NONE;
        /// <summary>
        /// The sheet being shown; ShowSheet, SetUIActive and SetBtnSprite all read it, so it must
        /// be set before they run.
        /// </summary>
        private RaceWndType _raceWndType = RaceWndType.NONE;

        /// <summary>
        /// Backpack capacity captured just before the expansion prompt; ReplyBackpackExtends shows
        /// it beside the new capacity.
        /// </summary>
        private uint _oldCapacity;
        /// <summary>
        /// Alternates between enable and disable so listeners are added and removed in pairs; see
        /// OnPanelEnable.
        /// </summary>
        private bool _enteringTweenReady;

        /// <summary>
        /// Button handlers are wired once here; clearing the flag makes the next enable only arm
        /// it, not start the panel.
        /// </summary>
        protected override void OnPanelAwake()
        {
            InitPanel();
            _enteringTweenReady = false;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            // The first enable after awake only sets the flag and returns, so listeners and the
            // entering tween start from the second enable onward.
            if (!_enteringTweenReady)
            {
                _enteringTweenReady = true;
                return;
            }
            //设置相关监听事件

            _enteringTweenReady = false;

            // These replies answer the RPCs sent by ShowSheet; each handler draws its sheet and
            // releases the "RaceTween" lock taken there.
            PlayerData.Instance.Race.Event.AddListener((uint) RaceEventType.ReplyRaceInfo, ReplyRaceInfo);
            PlayerData.Instance.Race.Event.AddListener((uint) RaceEventType.ReplyRaceRecord, ReplyRaceRecord);
            PlayerData.Instance.Race.Event.AddListener((uint) RaceEventType.ReplyLeaderBoardList, ReplyLeaderBoardList);

            // Backpack replies come from the expansion prompt and the item exchange confirm in
            // ExchangeItem.
            PlayerData.Instance.Backpack.Event.AddListener((uint) Game.Project.Player.Backpack.BackpackEventType.ReplyBackpackExtends,
                ReplyBackpackExtends);
            PlayerData.Instance.Backpack.Event.AddListener((uint) Game.Project.Player.Backpack.BackpackEventType.ReplyItemComposite,
                ReplyItemComposite);


            // Starts on the race tab every time the panel is entered; earlier tab choice is not
            // kept.
            PlayEnteringTweenAndStart();
        }

        protected override void OnPanelDisable()
        {
            // A disable that follows the arming-only enable returns here, so no removal is tried
            // for listeners that were never added.
            if (_enteringTweenReady)
            {
                return;
            }
            ///设置相关监听事件释放

            _enteringTweenReady = true;

            // Removal must mirror the five additions in OnPanelEnable exactly, or handlers stay
            // bound to the shared event objects after the panel closes.
            PlayerData.Instance.Race.Event.RemoveListener((uint) RaceEventType.ReplyRaceInfo, ReplyRaceInfo);
            PlayerData.Instance.Race.Event.RemoveListener((uint) RaceEventType.ReplyRaceRecord, ReplyRaceRecord);
            PlayerData.Instance.Race.Event.RemoveListener((uint) RaceEventType.ReplyLeaderBoardList, ReplyLeaderBoardList);

            PlayerData.Instance.Backpack.Event.RemoveListener((uint) Game.Project.Player.Backpack.BackpackEventType.ReplyBackpackExtends,
                ReplyBackpackExtends);
            PlayerData.Instance.Backpack.Event.RemoveListener((uint) Game.Project.Player.Backpack.BackpackEventType.ReplyItemComposite,
                ReplyItemComposite);
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        protected override void OnSetActive(bool active)
        {
        }

        #region 动画组件

        /// <summary>
        /// isForward == true :播Tween
        /// isForward == false:倒播Tween
        /// </summary>
        /// <param name="isForward"></param>
        /// <param name="tweenGroup"></param>
        /// <param name="finishCb"></param>
        private void PlayTweener(bool isForward, UIPlayTween tweenGroup, EventDelegate.Callback finishCb = null)
        {
            // The key is per group and direction: a group named Rank played forward gives
            // "RaceTweenRank(in)". All input stays locked under that key until the group's
            // onFinished fires.
            string lockKeyString = "RaceTween" +
                                   (isForward ? tweenGroup.name + "(in)" : tweenGroup.name + "(out)");
            LockManager.Instance.LockAll(lockKeyString);
            EventDelegate.Callback localLock = new EventDelegate.Callback(
                () => { LockManager.Instance.UnlockAll(lockKeyString); });
            // Both delegates are added as one-shot, so they are dropped after firing and do not
            // pile up when the same group is played again.
            EventDelegate.Add(tweenGroup.onFinished, localLock, true);
            if (finishCb != null)
            {
                EventDelegate.Add(tweenGroup.onFinished, new EventDelegate(finishCb), true);
            }

            // Direction is chosen by tween group index, 0 for entering and 1 for leaving, and
            // Play(true) always runs forward; the out animation is whatever tweens carry group 1.
            tweenGroup.tweenGroup = isForward ? 0 : 1;
            tweenGroup.Play(true);
        }

        /// <summary>
        /// Resets to the race tab, hides the reward overlay, sends the race info request through
        /// ShowSheet, binds the title bar and plays the top buttons in.
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            _raceWndType = RaceWndType.RACE;

            SetBtnName();
            SetActive(true);

            _uiRaceRewardInfo.gameObject.SetActive(false);

            ShowSheet();
            SetTitleLink();

            PlayTweener(true, _playTweenTopBtn);
        }

        /// <summary>
        /// Leaving runs in three chained steps: the current sheet plays out, then the top buttons
        /// play out, and only then does the sub scene switch to "raceList".
        /// </summary>
        private void PlayLeavingTweenAndSwitchToLobby()
        {
            SheetEndPlayTween(() =>
            {
                PlayTweener(false, _playTweenTopBtn, () =>
                {
                    SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("raceList", false);
                });
            });
        }

        /// <summary>
        /// Picks the tween group of the current sheet. Its GameObject is deactivated only after the
        /// out tween finishes, so the animation is not cut off.
        /// </summary>
        private void SheetEndPlayTween(Action finishCb = null)
        {
            UIPlayTween curTween = null;
            GameObject outObj = null;
            switch (_raceWndType)
            {
                case RaceWndType.RACE:
                    curTween = _playTweenRaceInfo;
                    outObj = _playTweenRaceInfo.gameObject;
                    break;
                case RaceWndType.RANK:
                    curTween = _playTweenRank;
                    outObj = _playTweenRank.gameObject;
                    break;
                case RaceWndType.RECORD:
                    curTween = _playTweenRecord;
                    outObj = _playTweenRecord.gameObject;
                    break;
                case RaceWndType.EXCHANGE:
                    curTween = _playTweenExchange;
                    outObj = _playTweenExchange.gameObject;
                    break;
                case RaceWndType.DESCRIPTION:
                    curTween = _playTweenDescription;
                    outObj = _playTweenDescription.gameObject;
                    break;
                default:
                    Log.Warn("_raceWndType Error : " + _raceWndType);
                    break;
            }

            // The only caller passes a callback, which runs after the sheet is hidden.
            PlayTweener(false, curTween, () =>
            {
                //全部播完才能算
                outObj.SetActive(false);
                finishCb();
            });
            // The sound plays when the tween starts, not when it ends.
            SceneGlobal.Instance.PlaySound("sys_ui");
        }

        /// <summary>
        /// Called after a click handler has already set _raceWndType. It plays the old sheet out,
        /// and in the finish callback ShowSheet then builds the new sheet. ShowSheet's SetUIActive
        /// also hides the old sheet.
        /// </summary>
        private void InnserSwitchType()
        {
            UIPlayTween curTween = null;
            switch (_raceWndTypeOld)
            {
                case RaceWndType.RACE:
                    curTween = _playTweenRaceInfo;
                    break;
                case RaceWndType.RANK:
                    curTween = _playTweenRank;
                    break;
                case RaceWndType.RECORD:
                    curTween = _playTweenRecord;
                    break;
                case RaceWndType.EXCHANGE:
                    curTween = _playTweenExchange;
                    break;
                case RaceWndType.DESCRIPTION:
                    curTween = _playTweenDescription;
                    break;
                default:
                    Log.Warn("_raceWndTypeOld Error : " + _raceWndTypeOld);
                    break;
            }

            // Deferred so the old sheet's out animation completes before the new sheet and its
            // request start.
            EventDelegate.Callback cb = () =>
            {
                ShowSheet();
                SceneGlobal.Instance.PlaySound("sys_ui");
            };
            PlayTweener(false, curTween, cb);
        }

        #endregion
        #region 初始化Panel

        /// <summary>
        /// AddMissingComponent reuses an existing listener, and assigning onClick replaces any
        /// previous handler, so a button never gets two handlers.
        /// </summary>
        private void InitPanel()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(_raceBtn.gameObject).onClick = RaceBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_rankBtn.gameObject).onClick = RankBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_recordBtn.gameObject).onClick = RecordBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_exchangeBtn.gameObject).onClick = ExchangeBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_descriptionBtn.gameObject).onClick =
                DescriptionBtnOnClick;

            // The race info sheet's button opens the reward overlay; the exchange sheet reports
            // the index of the chosen entry to ExchangeItem.
            _uiRaceInfo.SetBtnCb(() => { _uiRaceRewardInfo.Show(); });
            _uiRaceExchange.SetBtnCb(ExchangeItem);
        }

        #endregion
        #region 展示相关

        /// <summary>
        /// Refreshes tab sprites and sheet visibility first, then loads the current tab's content.
        /// For network-backed tabs the sheet stays inactive-looking until the reply handler plays
        /// its tween.
        /// </summary>
        private void ShowSheet()
        {
            SetBtnSprite();
            SetUIActive();

            // Rank and record need the current race's type and start state to choose which request
            // to send.
            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);

            switch (_raceWndType)
            {
                case RaceWndType.RACE:

                    // Released in ReplyRaceInfo once the server answers.
                    LockManager.Instance.LockAll("RaceTween");
                    RpcSender.RaceInfo(PlayerData.Instance.Race.RaceId);

                    break;

                // A running race requests its own leaderboard. Otherwise the previous race of the
                // same type is requested; other race types leave the id at 0.
                case RaceWndType.RANK:

                    LockManager.Instance.LockAll("RaceTween");

                    if (race.IsStartRace())
                    {
                        RpcSender.LeaderboardList(PlayerData.Instance.Race.RaceId);
                    }
                    else
                    {
                        UInt32 curRaceId = 0;
                        if (race.RaceType == (int)RaceData.eRaceType.MAHJONGKING)
                            curRaceId = PlayerData.Instance.Race.PreMahjongRaceId;
                        else if (race.RaceType == (int)RaceData.eRaceType.CELEBRITY)
                            curRaceId = PlayerData.Instance.Race.PreCelebrityRaceId;
                        // With no previous race no reply will arrive, so the empty board is drawn
                        // and the lock released here. Example: a not-started celebrity race whose
                        // PreCelebrityRaceId is 0 ends in SetEmptyRankInfo.
                        if (curRaceId == 0)
                        {
                            ShowRank(0, false);
                            LockManager.Instance.UnlockAll("RaceTween");
                        }
                        else
                            RpcSender.LeaderboardList(curRaceId);
                    }

                    break;

                // The record request is chosen by race type, mahjong king or celebrity;
                // ReplyRaceRecord releases the lock.
                case RaceWndType.RECORD:

                    LockManager.Instance.LockAll("RaceTween");

                    if (race.RaceType == (int)RaceData.eRaceType.MAHJONGKING)
                    {
                        RpcSender.MahjongKingRecord();
                    }
                    else if (race.RaceType == (int)RaceData.eRaceType.CELEBRITY)
                    {
                        RpcSender.CelebrityRecord();
                    }

                    break;

                // Exchange and description use local race data and play their tween immediately,
                // without taking the lock.
                case RaceWndType.EXCHANGE:
                    ShowExchange(PlayerData.Instance.Race.RaceId);
                    break;

                case RaceWndType.DESCRIPTION:
                    ShowDescription(PlayerData.Instance.Race.RaceId);
                    break;

                default:
                    Log.Warn("Race Wnd Type is not correct.");
                    break;
            }
        }

        /// <summary>
        /// Labels come from DefString, so the tab captions follow the current language table.
        /// </summary>
        private void SetBtnName()
        {
            _raceBtnName.text = DefString.GetString(DefString.RaceContent);
            _rankBtnName.text = DefString.GetString(DefString.RaceRank);
            _recordBtnName.text = DefString.GetString(DefString.RaceRecord);
            _exchangeBtnName.text = DefString.GetString(DefString.RaceExchange);
            _descriptionBtnName.text = DefString.GetString(DefString.RaceDes);
        }

        /// <summary>
        /// Exactly one sheet is active for a valid tab; with NONE all five are hidden.
        /// </summary>
        private void SetUIActive()
        {
            _playTweenRank.gameObject.SetActive(_raceWndType == RaceWndType.RANK);
            _playTweenRaceInfo.gameObject.SetActive(_raceWndType == RaceWndType.RACE);
            _playTweenRecord.gameObject.SetActive(_raceWndType == RaceWndType.RECORD);
            _playTweenExchange.gameObject.SetActive(_raceWndType == RaceWndType.EXCHANGE);
            _playTweenDescription.gameObject.SetActive(_raceWndType == RaceWndType.DESCRIPTION);
        }

        /// <summary>
        /// The selected tab gets "BTN_Paging2" and every other tab "BTN_Paging1".
        /// </summary>
        private void SetBtnSprite()
        {
            _raceBtnSp.spriteName = _raceWndType == RaceWndType.RACE ? "BTN_Paging2" : "BTN_Paging1";
            _rankBtnSp.spriteName = _raceWndType == RaceWndType.RANK ? "BTN_Paging2" : "BTN_Paging1";
            _recordBtnSp.spriteName = _raceWndType == RaceWndType.RECORD ? "BTN_Paging2" : "BTN_Paging1";
            _exchangeBtnSp.spriteName = _raceWndType == RaceWndType.EXCHANGE ? "BTN_Paging2" : "BTN_Paging1";
            _descriptionBtnSp.spriteName = _raceWndType == RaceWndType.DESCRIPTION ? "BTN_Paging2" : "BTN_Paging1";
        }

        /// <summary>
        /// Fills the sheet before its in tween so the content is in place when it animates.
        /// </summary>
        private void ShowRace(UInt32 raceId)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(raceId);
            _uiRaceInfo.SetRaceInfo(race);
            PlayTweener(true, _playTweenRaceInfo);
        }

        /// <summary>
        /// A raceId of 0 means there is no board to show, and the empty layout is used; isPreRank
        /// tells SetRank the board belongs to the previous race.
        /// </summary>
        private void ShowRank(UInt32 raceId, bool isPreRank)
        {
            if (raceId == 0)
            {
                _uiRaceRank.SetEmptyRankInfo();
            }
            else
            {
                RaceData race = PlayerData.Instance.Race.GetRaceData(raceId);
                _uiRaceRank.SetRank(race, isPreRank);
            }

            PlayTweener(true, _playTweenRank);
        }

        /// <summary>
        /// Records are drawn by race type, not by race id.
        /// </summary>
        private void ShowRecord(int raceType)
        {
            _uiRaceRecord.SetRecord(raceType);
            PlayTweener(true, _playTweenRecord);
        }

        /// <summary>
        /// Also called after a successful exchange to refresh the item list.
        /// </summary>
        private void ShowExchange(uint raceId)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(raceId);
            _uiRaceExchange.SetItemInfo(race);
            PlayTweener(true, _playTweenExchange);
        }

        /// <summary>
        /// Description text is read straight from the race data, so no request is needed.
        /// </summary>
        private void ShowDescription(uint raceId)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(raceId);
            _uiRaceDescription.SetDescription(race);
            PlayTweener(true, _playTweenDescription);
        }

        #endregion
        #region 其他功能

        /// <summary>
        /// ItemCombineIds is a comma-separated list of composite ids, and index picks one. Example:
        /// "3,7,9" with index 1 gives "7", parsed to 7, whose design data gives the item and its
        /// first material.
        /// </summary>
        private void ExchangeItem(int index)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            String ids = race.ItemCombineIds;
            var strings = ids.Split(',');
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_EXCHANGE_ITEM_BTN, race.ItemCompositeDesignData(Convert.ToInt16(strings[index])).item_id.ToString());

            // Only the first material slot is checked before the request.
            int materialId1 = race.ItemCompositeDesignData(Convert.ToInt16(strings[index])).material_id1;
            int materialAmount1 = race.ItemCompositeDesignData(Convert.ToInt16(strings[index])).material_amount1;

            bool isEnough = CheckMaterialEnough(materialId1, materialAmount1);
            // A shortage only writes a trace entry; this method shows no message for it.
            if (!isEnough)
            {
                TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_EXCHANGE_ITEM_MATERIAL_NOT_ENOUGH, materialId1.ToString());
                return;
            }

            // A full backpack opens the expansion prompt instead. The current capacity is stored
            // so ReplyBackpackExtends can report old and new sizes.
            if (!PlayerData.Instance.Backpack.IsSpaceEnough)
            {
                _oldCapacity = PlayerData.Instance.Backpack.Capacity;
                string content = DefString.GetString(DefString.BACKPACK_EXPANDED);
                string title = DefString.GetString(DefString.UI_WARNING);
                SceneGlobal.Instance.PopupWndMgr.ExpandAsk.Show(content, title, "Race");

                return;
            }

            var btnList = new List<PopupBtnData>();
            // Confirm locks the UI and system UI under "RoleItemPopup" before sending.
            // ReplyItemComposite releases both locks on failure and on success.
            btnList.Add(new PopupBtnData(DefString.Confirm, () =>
            {
                LockManager.Instance.LockUI("RoleItemPopup");
                LockManager.Instance.LockSystemUI("RoleItemPopup");

                RpcSender.ItemComposite(Convert.ToUInt16(strings[index]));

            }));
            // Cancel has no action and just closes the box.
            btnList.Add(new PopupBtnData(DefString.Cancel, null));

            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(DefString.ConfirmItemUsed,
                DefString.GetString(DefString.ConfirmItemUsed), btnList);
        }

        #endregion
        #region Callback

        /// <summary>
        /// The click sound plays even when the tab is already selected; a repeat click then returns
        /// without replaying tweens.
        /// </summary>
        private void RaceBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            if (_raceWndType == RaceWndType.RACE)
            {
                return;
            }

            // The old tab must be saved and the new one set before InnserSwitchType, because its
            // callback reads _raceWndType.
            _raceWndTypeOld = _raceWndType;
            _raceWndType = RaceWndType.RACE;

            InnserSwitchType();

            // A trace entry with the race type is written on every real tab change.
            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_INFO_BTN, race.RaceType.ToString());
        }

        /// <summary>
        /// Same sequence as RaceBtnOnClick for the rank tab.
        /// </summary>
        private void RankBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            if (_raceWndType == RaceWndType.RANK)
            {
                return;
            }

            _raceWndTypeOld = _raceWndType;
            _raceWndType = RaceWndType.RANK;

            InnserSwitchType();

            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_RANK_BTN, race.RaceType.ToString());
        }

        /// <summary>
        /// Same sequence for the record tab; the record request is sent once the old sheet's tween
        /// ends.
        /// </summary>
        private void RecordBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            if (_raceWndType == RaceWndType.RECORD)
            {
                return;
            }

            _raceWndTypeOld = _raceWndType;
            _raceWndType = RaceWndType.RECORD;

            InnserSwitchType();

            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_RECORD_BTN, race.RaceType.ToString());
        }

        /// <summary>
        /// Same sequence for the exchange tab; no request is sent, because exchange data is local.
        /// </summary>
        private void ExchangeBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            if (_raceWndType == RaceWndType.EXCHANGE)
            {
                return;
            }

            _raceWndTypeOld = _raceWndType;
            _raceWndType = RaceWndType.EXCHANGE;

            InnserSwitchType();

            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_EXCHANGE_BTN, race.RaceType.ToString());
        }

        /// <summary>
        /// Same sequence for the description tab.
        /// </summary>
        private void DescriptionBtnOnClick(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            if (_raceWndType == RaceWndType.DESCRIPTION)
            {
                return;
            }

            _raceWndTypeOld = _raceWndType;
            _raceWndType = RaceWndType.DESCRIPTION;

            InnserSwitchType();

            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_DESCRIPTION_BTN, race.RaceType.ToString());
        }

        #endregion
        #region 相关监听

        /// <summary>
        /// The event payload is ignored; the sheet is drawn from the current RaceId stored in
        /// player data.
        /// </summary>
        private void ReplyRaceInfo(RaceEvent e)
        {
            ShowRace(PlayerData.Instance.Race.RaceId);
            LockManager.Instance.UnlockAll("RaceTween");
        }

        /// <summary>
        /// Uses the current race's type to pick which record set SetRecord shows.
        /// </summary>
        private void ReplyRaceRecord(RaceEvent e)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            ShowRecord(race.RaceType);

            LockManager.Instance.UnlockAll("RaceTween");
        }

        /// <summary>
        /// Repeats ShowSheet's branch to know which board came back. A race that has not started
        /// shows the previous race's board with isPreRank true.
        /// </summary>
        private void ReplyLeaderBoardList(RaceEvent e)
        {
            RaceData race = PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId);
            if (race.IsStartRace())
            {
                ShowRank(PlayerData.Instance.Race.RaceId, false);
            }
            else
            {
                UInt32 curRaceId = 0;
                if (race.RaceType == (int) RaceData.eRaceType.MAHJONGKING)
                    curRaceId = PlayerData.Instance.Race.PreMahjongRaceId;
                else if (race.RaceType == (int) RaceData.eRaceType.CELEBRITY)
                    curRaceId = PlayerData.Instance.Race.PreCelebrityRaceId;
                ShowRank(curRaceId, true);
            }

            LockManager.Instance.UnlockAll("RaceTween");
        }


        /// <summary>
        /// paramsList holds the status code and then the new capacity. Example: _oldCapacity 100
        /// and changedCapacity 150 fill the BACKPACK_EXPANDED_NUM text.
        /// </summary>
        private void ReplyBackpackExtends(BackpackEvent e)
        {
            uint statusCode = (uint)e.paramsList[0];
            uint changedCapacity = (uint)e.paramsList[1];

            String content = String.Empty;
            List<PopupBtnData> btnDatas = null;
            // A failed status shows the raw code as "Error:<code>" with a single confirm button.
            if (statusCode != TitanEnum.StatusCode.ok)
            {
                content = String.Format("Error:{0}", statusCode);
				btnDatas = new List<PopupBtnData>();
				btnDatas.Add(new PopupBtnData(DefString.Confirm,null));
                SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(content, btnDatas);
                return;
            }
            content = String.Format(DefString.GetString(DefString.BACKPACK_EXPANDED_NUM), _oldCapacity, changedCapacity);
            btnDatas = new List<PopupBtnData>();
            btnDatas.Add(new PopupBtnData(DefString.Confirm, null));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(DefString.BACKPACK_EXPANDED_NUM,content, btnDatas);
        }
        /// <summary>
        /// paramsList holds the status, the new item id and its count.
        /// </summary>
        private void ReplyItemComposite(BackpackEvent e)
        {
            uint statusCode = (uint)e.paramsList[0];
            uint itemId = (uint)e.paramsList[1];
            uint itemCnt = (uint)e.paramsList[2];

            // On failure the locks taken by the confirm button are released here, since the
            // success path will not run.
            if (statusCode != TitanEnum.StatusCode.ok)
            {
                String content = String.Format("Error:{0}", statusCode);
                List<PopupBtnData> btnDatas = new List<PopupBtnData>();
                btnDatas.Add(new PopupBtnData(DefString.Confirm, null));
                SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(content, btnDatas);
                LockManager.Instance.UnlockUI("RoleItemPopup", false);
                LockManager.Instance.UnlockSystemUI("RoleItemPopup");
                return;
            }
            // The popup shows the combined item. The locks are released only after the player
            // closes it and the exchange list is refreshed, so input stays blocked until then.
            ItemDetail itemDetail = ItemManager.CreateItemDetail(itemId, itemCnt);

            _uiPhotoItempopup.SetItemInfo(itemDetail);
            _uiPhotoItempopup.ShowItemPopup(() =>
			{
			    _uiPhotoItempopup.HideItemPopup(() =>
				{
				    ShowExchange(PlayerData.Instance.Race.RaceId);
                    LockManager.Instance.UnlockUI("RoleItemPopup", false);
                    LockManager.Instance.UnlockSystemUI("RoleItemPopup");
                });
			});
            // The success trace is written at once, before the popup closes.
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_RACE_EXCHANGE_ITEM_SUCCESS_BTN, itemId.ToString());
        }



        #endregion
        #region 回调
        /// <summary>
        /// Overwrites the shared title bar callbacks on each entry, so the back button leads to
        /// this panel's leaving sequence.
        /// </summary>
        private void SetTitleLink()
        {
            SceneGlobal.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
            SceneGlobal.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
        }

        private void TitleLeftBtnAction()
        {
            PlayLeavingTweenAndSwitchToLobby();
        }

        /// <summary>
        /// The right title button does nothing on this panel.
        /// </summary>
        private void TitleRightBtnAction()
        {
        }
        #endregion
        #region 检查功能
        /// <summary>
        /// True only when ItemManager reports the amount can be removed from the inventory; the ids
        /// are cast to uint for that call.
        /// </summary>
        private bool CheckMaterialEnough(int id, int amount)
        {
            if (!ItemManager.IsEnoughToDeleteItem((uint)id, (uint)amount))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
