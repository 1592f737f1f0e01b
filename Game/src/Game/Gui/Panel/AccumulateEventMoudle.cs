/*
 * Fills and drives the panel section for a reward event in which the player builds up a value
 * toward one target score and then asks the server for the reward. ShowContent looks up the
 * event's accumulate row by sub_type and writes its reward items, countdown, texts and progress
 * into the UiAccumulateEventMoudle component, then hooks up the button. The click handler reads
 * the event id and the row back from that same component, so ShowContent must run before any
 * click. The handler then picks one of three claim rules from the row's type5. Each rule ends in a
 * message box, a call to the panel's ExpandAskPopup, or an EOP_EVENT_REWARD request, after
 * scanning the item list for backpack space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TitanUtil;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;
using Game.Gui.Component;
using Game.RpcImplement;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Manager;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;

namespace Game.Gui.Panel
{
    /// <summary>
    /// Built by the panel with itself as argument; _panel, from the base class, supplies the shared
    /// GameObject, item list and current-section handling used here.
    /// </summary>
    public class AccumulateEventMoudle : IEvent
    {
        /// <summary>
        /// Design rows for accumulate events, looked up by the event's sub_type in ShowContent.
        /// </summary>
        private EventAccumulateDesignTable _accumulateListDesignTable;
        /// <summary>
        /// The panel's single accumulate GameObject; every ShowContent call reuses it and
        /// overwrites the same UiAccumulateEventMoudle on it.
        /// </summary>
        private GameObject _accumulateMoudle;
        /// <summary>
        /// Set from _panel.GetItemDetailList() on each ShowContent; reward details are appended to
        /// it and the claim rules scan it before any request.
        /// </summary>
        private List<ItemDetail> _itemDetailList;

        public AccumulateEventMoudle(PanelEvent panel)
            : base(panel)
        {
            // Both lookups run once, at construction, so the table and the GameObject stay fixed
            // for this object's lifetime.
            _accumulateListDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventAccumulateDesignTable>();
            _accumulateMoudle = _panel.GetAccumulaMoudle();
        }

        public override void ShowContent(EventDesignData data)
        {
            // sub_type selects the accumulate row; the reward, target, limit type and texts below
            // all come from it.
            EventAccumulateDesignData eventAccDesignData = _accumulateListDesignTable.GetDesignData(data.sub_type);

            // Seconds are fixed at 0; an out-of-range month, day, hour or minute makes the
            // DateTime constructor throw, so the event row must hold valid calendar values.
            DateTime startDateTime = new DateTime(data.start_year, @data.start_month, @data.start_day, data.start_hour, data.start_minute, 0);
            DateTime endDateTime = new DateTime(data.end_year, @data.end_month, @data.end_day, data.end_hour, data.end_minute, 0);

            UiAccumulateEventMoudle uiAccumulateMoudle = _accumulateMoudle.GetComponent<UiAccumulateEventMoudle>();
            // Id, row and event id are stored on the component because AccumulateMoudleBtnOnClick
            // reads them back from there instead of from this call's locals.
            uiAccumulateMoudle.AccumulateId = eventAccDesignData.id;
            uiAccumulateMoudle.AccumulateDesignData = eventAccDesignData;
            uiAccumulateMoudle.EventId = data.id;
            // AddMissingComponent adds the listener only when it is absent, and onClick is
            // assigned rather than added to, so showing the section again keeps a single handler.
            NGUITools.AddMissingComponent<UJUIEventListener>(uiAccumulateMoudle.Btn.gameObject).onClick = AccumulateMoudleBtnOnClick;
            UIButton uiIconSprite = uiAccumulateMoudle.Btn.gameObject.GetComponent<UIButton>();
            uiIconSprite.normalSprite = eventAccDesignData.iconName;

            _itemDetailList = _panel.GetItemDetailList();

            ItemDetail itemDetail1 = null;
            ItemDetail itemDetail2 = null;
            ItemDetail itemDetail3 = null;

            // Counts the reward slots whose item id is positive; a slot with id 0 or below leaves
            // its detail null and is not counted.
            int totalItemCountInt = 0;

            if (eventAccDesignData.item1 > 0)
            {
                // Id and quantity are both cast to uint before the detail is created.
                itemDetail1 = ItemManager.CreateItemDetail((uint)eventAccDesignData.item1, (uint)eventAccDesignData.item_num1);
                totalItemCountInt++;
            }

            if (eventAccDesignData.item2 > 0)
            {
                itemDetail2 = ItemManager.CreateItemDetail((uint)eventAccDesignData.item2, (uint)eventAccDesignData.item_num2);
                totalItemCountInt++;
            }

            if (eventAccDesignData.item3 > 0)
            {
                itemDetail3 = ItemManager.CreateItemDetail((uint)eventAccDesignData.item3, (uint)eventAccDesignData.item_num3);
                totalItemCountInt++;
            }

            // The count chooses the SetRewardItem overload and how many detail locals, taken from
            // the first onward, go into the list: item1=5, item2=7, item3=0 gives 2, so details 1
            // and 2 are added and shown. A count of 0 only logs a debug line and shows no reward.
            switch (totalItemCountInt)
            {
                case 1:
                    _itemDetailList.Add(itemDetail1);
                    uiAccumulateMoudle.SetRewardItemOne(itemDetail1);
                    break;
                case 2:
                    _itemDetailList.Add(itemDetail1);
                    _itemDetailList.Add(itemDetail2);
                    uiAccumulateMoudle.SetRewardItemTwo(itemDetail1, itemDetail2);
                    break;
                case 3:
                    _itemDetailList.Add(itemDetail1);
                    _itemDetailList.Add(itemDetail2);
                    _itemDetailList.Add(itemDetail3);
                    uiAccumulateMoudle.SetRewardItemThree(itemDetail1, itemDetail2, itemDetail3);
                    break;

                default:
                    Log.Debug("total item error");
                    break;
            }

            // Both timestamps come back as double and are truncated to uint for SetTime, whose
            // result starts the countdown; the end stamp is also kept as an int in EndTime below.
            double startTimeStamp = GameTime.instance.GetDateTime2TimeStamp(startDateTime);
            double endTimeStamp = GameTime.instance.GetDateTime2TimeStamp(endDateTime);

            uint endTime = SetTime((uint)startTimeStamp, (uint)endTimeStamp);
            uiAccumulateMoudle.InitCalculateCountdown(endTime);

            SetEventSprite(uiAccumulateMoudle.Sprite, eventAccDesignData.atlasName, eventAccDesignData.spriteName);
            uiAccumulateMoudle.DescriptionLabel.text = eventAccDesignData.helpText;

            // The player's live progress entry for this event, looked up by the event id.
            EventData playerData = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[data.id];
            int targetScore = eventAccDesignData.type2;
            // Amount still missing to reach the target, clamped at 0: with type2=100 and value 40
            // it is 60; with value 130 it is -30 and becomes 0.
            int progress = (targetScore - playerData.value);

            if (progress < 0)
            {
                progress = 0;
            }

            // When status is above 0 and type5 is 2, fixed string 3316 replaces the formatted
            // progress text.
            if (playerData.status > 0 && eventAccDesignData.type5 == 2)
            {
                uiAccumulateMoudle.AccumulateLabel.text = DefString.GetString(3316);
            }
            else
            {
                // progressText receives the current value as {0} and the missing amount as {1}.
                uiAccumulateMoudle.AccumulateLabel.text = string.Format(eventAccDesignData.progressText, playerData.value, progress);
            }

            // EndTime is the int deadline that the claim rules compare with
            // GameTime.GetAdjustTime().
            uiAccumulateMoudle.EndTime = (int)endTimeStamp;
            uiAccumulateMoudle.PlayerValue = playerData.value;

            // Registers this GameObject as the panel's current section only after everything on it
            // has been filled.
            _panel.SetCurrnetMoudle(_accumulateMoudle);
        }

        /// <summary>
        /// The event id and row come from the last ShowContent call, while the player's event entry
        /// is fetched fresh on each click.
        /// </summary>
        private void AccumulateMoudleBtnOnClick(GameObject go)
        {
            UiAccumulateEventMoudle uiAccumulateMoudle = _accumulateMoudle.GetComponent<UiAccumulateEventMoudle>();
            EventData playerData = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[uiAccumulateMoudle.EventId];
            EventAccumulateDesignData eventAccDesignData = uiAccumulateMoudle.AccumulateDesignData;
            // Logs the click with the event id before any rule check, so it is recorded even when
            // no request follows.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.EVENT_GET_RWARD_CLICK, playerData.eventId.ToString());

            int countType = eventAccDesignData.type5; // 表活動領獎限制

            // Only type5 values 1, 2 and 3 reach a claim rule; any other value logs and returns.
            switch (countType)
            {
                case 1: //單人限制一次
                    GetLimitOne(playerData, eventAccDesignData.type2, uiAccumulateMoudle.EndTime);
                    break;
                case 2://單人每日一次
                    OneLimitOnePerDay(playerData, eventAccDesignData.type2, uiAccumulateMoudle.EndTime);
                    break;
                case 3: //無限制
                    NoLimit(playerData, eventAccDesignData.type2, uiAccumulateMoudle.EndTime);
                    break;

                default:
                    Log.Debug("reward count type error: countType " + countType);
                    return;
            }
        }

        /// <summary>
        /// Rule for type5 1: once status is above 0 it only shows message 3311. Otherwise a value
        /// at or above targetScore goes through the backpack check to the reward request, and a
        /// lower value shows 3313 once the deadline is reached, or 3314 before it.
        /// </summary>
        public void GetLimitOne(EventData playerData, int targetScore, int endTime)
        {
            if (playerData.status > 0) //領取活動獎勵狀態
            {
                List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3311,
                                                                                     DefString.GetString(3311),
                                                                                     btnDataList,
                                                                                     null);
                return;
            }

            // Compares the raw value with the row's target, so value 100 against target 100
            // qualifies.
            if (playerData.value >= targetScore)
            {
                /**偵測背包已存在物品、是否達成背包上線 */
                for (int i = 0; i < _itemDetailList.Count; i++)
                {
                    ItemDetail itemDetail = _itemDetailList[i];
                    // Blocks the request when any listed item has a Type other than 1 or 5, is not
                    // already in the backpack, and the backpack reports too little space; held
                    // items and Types 1 and 5 never block.
                    if (itemDetail.Type != 1 && itemDetail.Type != 5 && !SingletonBase<PlayerData>.Instance.Backpack.IsItemExist(itemDetail.Id) && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                    {
                        // Returns right after ExpandAskPopup, so this click sends no reward
                        // request.
                        _panel.ExpandAskPopup();
                        return;
                    }
                }

                // The request carries only the operation code and the event id.
                RpcSender.EventSystemRequest((uint)Event_proto.EVENT_OP.EOP_EVENT_REWARD, (uint)playerData.eventId);
            }
            else
            {
                // The deadline is checked only when the value is short of the target; a qualifying
                // value is sent even after EndTime.
                int nowTime = GameTime.instance.GetAdjustTime();

                if (nowTime >= endTime) //超過結束時間
                {
                    List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                    btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3313,
                                                                                         DefString.GetString(3313),
                                                                                         btnDataList,
                                                                                         null);
                    return;
                }

                List<PopupBtnData> btnDataList2 = new List<PopupBtnData>();
                btnDataList2.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3314,
                                                                                     DefString.GetString(3314),
                                                                                     btnDataList2,
                                                                                     null);

                return;
            }
        }

        /// <summary>
        /// Same flow as GetLimitOne, except that status above 0 shows message 3315 instead of 3311.
        /// </summary>
        public void OneLimitOnePerDay(EventData playerData, int targetScore, int endTime)
        {
            if (playerData.status > 0) //領取活動獎勵狀態
            {
                List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3315,
                                                                                     DefString.GetString(3315),
                                                                                     btnDataList,
                                                                                     null);
                return;
            }

            if (playerData.value >= targetScore)
            {
                /**偵測背包已存在物品、是否達成背包上線 */
                for (int i = 0; i < _itemDetailList.Count; i++)
                {
                    ItemDetail itemDetail = _itemDetailList[i];
                    if (itemDetail.Type != 1 && itemDetail.Type != 5 && !SingletonBase<PlayerData>.Instance.Backpack.IsItemExist(itemDetail.Id) && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                    {
                        _panel.ExpandAskPopup();
                        return;
                    }
                }

                RpcSender.EventSystemRequest((uint)Event_proto.EVENT_OP.EOP_EVENT_REWARD, (uint)playerData.eventId);
            }
            else
            {
                int nowTime = GameTime.instance.GetAdjustTime();

                if (nowTime >= endTime) //超過結束時間
                {
                    List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                    btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3313,
                                                                                         DefString.GetString(3313),
                                                                                         btnDataList,
                                                                                         null);
                    return;
                }

                List<PopupBtnData> btnDataList2 = new List<PopupBtnData>();
                btnDataList2.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3314,
                                                                                     DefString.GetString(3314),
                                                                                     btnDataList2,
                                                                                     null);
                return;
            }
        }

        /// <summary>
        /// Has no status check, so a request goes out on every click where the value meets
        /// targetScore and the backpack check passes.
        /// </summary>
        public void NoLimit(EventData playerData, int targetScore, int endTime)
        {
            if (playerData.value >= targetScore)
            {
                /**偵測背包已存在物品、是否達成背包上線 */
                for (int i = 0; i < _itemDetailList.Count; i++)
                {
                    ItemDetail itemDetail = _itemDetailList[i];
                    if (itemDetail.Type != 1 && itemDetail.Type != 5 && !SingletonBase<PlayerData>.Instance.Backpack.IsItemExist(itemDetail.Id) && !SingletonBase<PlayerData>.Instance.Backpack.IsSpaceEnough)
                    {
                        _panel.ExpandAskPopup();
                        return;
                    }
                }

                RpcSender.EventSystemRequest((uint)Event_proto.EVENT_OP.EOP_EVENT_REWARD, (uint)playerData.eventId);
            }
            else
            {
                int nowTime = GameTime.instance.GetAdjustTime();

                if (nowTime >= endTime) //超過結束時間
                {
                    List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                    btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3313,
                                                                                         DefString.GetString(3313),
                                                                                         btnDataList,
                                                                                         null);
                    return;
                }

                List<PopupBtnData> btnDataList2 = new List<PopupBtnData>();
                btnDataList2.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3314,
                                                                                     DefString.GetString(3314),
                                                                                     btnDataList2,
                                                                                     null);
                return;
            }
        }

    }
}
