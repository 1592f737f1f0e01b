/*
 * Fills and drives the panel section for a multi-stage accumulate event, in which the row's type2
 * is the number of stages and each stage has its own score and up to three reward items.
 * ShowContent reads the per-stage fields by name through reflection. It works out the current
 * stage and how far the progress bar has advanced, then stores the row, the stage target and the
 * event id for the click handler. The click handler chooses a claim rule from type5. These rules
 * read _stageAccumulateDesignData, which ShowContent sets, so ShowContent must run before any
 * click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TitanUtil;
using Game.Project;
using Game.Core.Common;
using Game.Core.Form;
using Game.Common;
using Game.Project.Player;
using Game.Gui.Component;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Data;
using Game.RpcImplement;
using Game.Project.Manager;
using Game.Core.Util;
using Game.Core.Scene;

namespace Game.Gui.Panel
{
    public class StageAccumulateEventMoudle : IEvent
    {
        private EventStageAccumulateDesignTable _stageAccumulateListDesignTable;
        /// <summary>
        /// Set on each ShowContent and read by GetLimitOne and OneLimitOnePerDay to detect that
        /// every stage has been claimed.
        /// </summary>
        private EventStageAccumulateDesignData _stageAccumulateDesignData;
        private GameObject _stageAccumulateMoudle;
        /// <summary>
        /// Set from _panel.GetItemDetailList() on each ShowContent; the current stage's reward
        /// details are appended to it and the claim rules scan it.
        /// </summary>
        private List<ItemDetail> _itemDetailList;

        public StageAccumulateEventMoudle(PanelEvent panel)
            : base(panel)
        {
            _stageAccumulateListDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventStageAccumulateDesignTable>();
            _stageAccumulateMoudle = _panel.GetStageAccumulaMoudle();
        }

        public override void ShowContent(EventDesignData data)
        {
            // Kept in a field rather than a local because the claim rules compare status with its
            // type2.
            _stageAccumulateDesignData = _stageAccumulateListDesignTable.GetDesignData(data.sub_type);

            DateTime startDateTime = new DateTime(data.start_year, @data.start_month, @data.start_day, data.start_hour, data.start_minute, 0);
            DateTime endDateTime = new DateTime(data.end_year, @data.end_month, @data.end_day, data.end_hour, data.end_minute, 0);

            UiStageAccumulateEventMoudle uiStageAccumulateMoudle = _stageAccumulateMoudle.GetComponent<UiStageAccumulateEventMoudle>();
            uiStageAccumulateMoudle.StageAccumulateId = _stageAccumulateDesignData.id;
            uiStageAccumulateMoudle.StageAccumulateDesignData = _stageAccumulateDesignData;

            uiStageAccumulateMoudle.EventId = data.id;

            EventData playerData = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[data.id];
            // Runtime type used for the reflection lookups below; each GetField expects a field
            // named like stage1_score, and a missing name makes GetField return null, so the
            // following GetValue throws.
            Type accumulateClass = _stageAccumulateDesignData.GetType();

            _itemDetailList = _panel.GetItemDetailList();


    
            // status counts claimed stages, so the stage being worked on is status+1, capped at
            // type2: with type2=3, status 0 gives stage 1, and status 3 gives 4, capped to 3.
            int playayerFinishStageIndex = playerData.status + 1; //目前玩家階段
            if (playayerFinishStageIndex > _stageAccumulateDesignData.type2)
            {
                playayerFinishStageIndex = _stageAccumulateDesignData.type2;
            }

            // The (int) casts unbox, so each stage field must be declared int; targetScore is this
            // single stage's score, not a running total.
            int targetScore = (int)accumulateClass.GetField(string.Format("stage{0}_score", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData);
            int itemInt1 = (int)accumulateClass.GetField(string.Format("stage{0}_item1", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData);
            int itemInt2 = (int)accumulateClass.GetField(string.Format("stage{0}_item2", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData);
            int itemInt3 = (int)accumulateClass.GetField(string.Format("stage{0}_item3", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData);

            ItemDetail itemDetail1 = null;
            ItemDetail itemDetail2 = null;
            ItemDetail itemDetail3 = null;

            int totalItemCountInt = 0;

            if (itemInt1 > 0)
            {
                // Quantity fields are read only for slots with a positive item id.
                int itemNum1 = (int)accumulateClass.GetField(string.Format("stage{0}_item_num1", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData); ;
                itemDetail1 = ItemManager.CreateItemDetail((uint)itemInt1, (uint)itemNum1);
                totalItemCountInt++;
            }

            if (itemInt2 > 0)
            {
                int itemNum2 = (int)accumulateClass.GetField(string.Format("stage{0}_item_num2", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData); ;
                itemDetail2 = ItemManager.CreateItemDetail((uint)itemInt2, (uint)itemNum2);
                totalItemCountInt++;
            }

            if (itemInt3 > 0)
            {
                int itemNum3 = (int)accumulateClass.GetField(string.Format("stage{0}_item_num3", playayerFinishStageIndex)).GetValue(_stageAccumulateDesignData); ;
                itemDetail3 = ItemManager.CreateItemDetail((uint)itemInt3, (uint)itemNum3);
                totalItemCountInt++;
            }

            // The count chooses the SetRewardItem overload and how many detail locals, from the
            // first onward, are added to the list; a count of 0 only logs.
            switch (totalItemCountInt)
            {
                case 1:
                    _itemDetailList.Add(itemDetail1);
                    uiStageAccumulateMoudle.SetRewardItemOne(itemDetail1);
                    break;
                case 2:
                    _itemDetailList.Add(itemDetail1);
                    _itemDetailList.Add(itemDetail2);
                    uiStageAccumulateMoudle.SetRewardItemTwo(itemDetail1, itemDetail2);
                    break;
                case 3:
                    _itemDetailList.Add(itemDetail1);
                    _itemDetailList.Add(itemDetail2);
                    _itemDetailList.Add(itemDetail3);
                    uiStageAccumulateMoudle.SetRewardItemThree(itemDetail1, itemDetail2, itemDetail3);
                    break;

                default:
                    Log.Debug("total item error");
                    break;
            }

            //計算主題樣式會用到的數值

            int totalScore = 0;
            // playerScore sums the scores of claimed stages, and currentStagePass holds the score
            // reached at the last stage passed. stageLevel starts at the claimed count and grows
            // for each unclaimed stage that the current value already covers.
            int playerScore = 0;
            int currentStagePass = 0;
            int currentStageTargetScore = 0;

            int stageLevel = playerData.status;

            // Example with scores 100, 200 and 300, status 1 and value 250: stage 1 is claimed, so
            // playerScore and currentStagePass become 100. At stage 2 the total is 300 and 100+250
            // reaches it, so stageLevel becomes 2 and currentStagePass 300. At stage 3 the total
            // of 600 is not reached.
            for (int i = 1; i <= _stageAccumulateDesignData.type2; i++)
            {
                int addScore = (int)accumulateClass.GetField(string.Format("stage{0}_score", i)).GetValue(_stageAccumulateDesignData);
                // totalScore is cumulative through stage i, so the else-if branch compares overall
                // progress with the cumulative score up to stage i.
                totalScore += addScore;

                if (playerData.status >= i) //判斷等級是否大於目前階段
                {
                    playerScore += addScore;
                    currentStagePass = playerScore;
                }
                else if (playerScore + playerData.value >= totalScore)
                {
                    stageLevel += 1;
                    currentStagePass += addScore; 
                }
                else
                {
                    currentStageTargetScore = addScore;
                }
            }

            // The bar's target is the next stage's score, or the last stage's once stageLevel
            // equals type2; in the example, stageLevel 2 gives stage3_score, 300. stageLevel 0
            // reads stage1_score.
            if (stageLevel == _stageAccumulateDesignData.type2)
            {
                currentStageTargetScore = (int)accumulateClass.GetField(string.Format("stage{0}_score", stageLevel)).GetValue(_stageAccumulateDesignData);
            }
            else
            {
                currentStageTargetScore = (int)accumulateClass.GetField(string.Format("stage{0}_score", stageLevel + 1)).GetValue(_stageAccumulateDesignData);
            }

            //為累積主題自動滾條做處理
            playerScore = playerScore + playerData.value;
            uiStageAccumulateMoudle.PlayerValue = playerData.value;
            uiStageAccumulateMoudle.PlayerStage = playerData.status;
            // Stored so the click handler uses the same per-stage target computed here.
            uiStageAccumulateMoudle.TargetScore = targetScore;

            uiStageAccumulateMoudle.SetOnClickFunction(StageAccumulateMoudleBtnOnClick);
            // The bar receives stageLevel, overall progress, the score at the last stage passed,
            // the next stage's score and the stage count: 2, 350, 300, 300 and 3 in the example.
            uiStageAccumulateMoudle.SetRewardStageBar(stageLevel, playerScore, currentStagePass, currentStageTargetScore, _stageAccumulateDesignData.type2);
            uiStageAccumulateMoudle.SetRewardIconStageBar(stageLevel, _stageAccumulateDesignData.type2);

            //取得最後獎勵
            ItemDetail finalItemDetail = null;
            // The final gift is only the first item of the last stage; a non-positive id passes
            // null to SetFinalGift.
            int finalItemInt = (int)accumulateClass.GetField(string.Format("stage{0}_item1", _stageAccumulateDesignData.type2)).GetValue(_stageAccumulateDesignData);
            if (finalItemInt > 0)
            {
                int itemNum = (int)accumulateClass.GetField(string.Format("stage{0}_item_num1", _stageAccumulateDesignData.type2)).GetValue(_stageAccumulateDesignData); 
                finalItemDetail = ItemManager.CreateItemDetail((uint)finalItemInt, (uint)itemNum);
            }
            uiStageAccumulateMoudle.SetFinalGift(finalItemDetail, stageLevel);

            double startTimeStamp = GameTime.instance.GetDateTime2TimeStamp(startDateTime);
            double endTimeStamp = GameTime.instance.GetDateTime2TimeStamp(endDateTime);

            // Both stamps are truncated to uint for SetTime, whose result starts the countdown.
            uint endTime = SetTime((uint)startTimeStamp, (uint)endTimeStamp);
            uiStageAccumulateMoudle.InitCalculateCountdown(endTime);

            SetEventSprite(uiStageAccumulateMoudle.Sprite, _stageAccumulateDesignData.atlasName, _stageAccumulateDesignData.spriteName);


            uiStageAccumulateMoudle.DescriptionLabel.text = _stageAccumulateDesignData.helpText;

            // Amount still missing to this stage's target, clamped at 0: target 200 with value 250
            // gives -50, shown as 0.
            int progress = (targetScore - playerData.value);

            if (progress < 0)
            {
                progress = 0;
            }

            // String 3316 appears only when every stage is claimed and type5 is 2; otherwise
            // progressText gets the value as {0} and the missing amount as {1}.
            if (playerData.status == _stageAccumulateDesignData.type2 && _stageAccumulateDesignData.type5 == 2)
            {
                uiStageAccumulateMoudle.AccumulateLabel.text = DefString.GetString(3316);
            }
            else
            {
                uiStageAccumulateMoudle.AccumulateLabel.text = string.Format(_stageAccumulateDesignData.progressText, playerData.value, progress);
            }

            // The int deadline that the claim rules compare with GameTime.GetAdjustTime().
            uiStageAccumulateMoudle.EndTime = (int)endTimeStamp;

            _panel.SetCurrnetMoudle(_stageAccumulateMoudle);
        }

        /// <summary>
        /// The target score and row come from the component as the last ShowContent set them, while
        /// the player's event entry is fetched fresh.
        /// </summary>
        private void StageAccumulateMoudleBtnOnClick(GameObject go)
        {
            UiStageAccumulateEventMoudle uiStageAccumulateMoudle = _stageAccumulateMoudle.GetComponent<UiStageAccumulateEventMoudle>();
            EventData playerData = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList[uiStageAccumulateMoudle.EventId];
            EventStageAccumulateDesignData eventAccDesignData = uiStageAccumulateMoudle.StageAccumulateDesignData;
            int targetScore = uiStageAccumulateMoudle.TargetScore;

            int countType = eventAccDesignData.type5; // 表活動領獎限制

            // Only type5 values 1, 2 and 3 reach a claim rule; any other value logs and returns.
            switch (countType)
            {
                case 1: //單人限制一次
                    GetLimitOne(playerData, targetScore, uiStageAccumulateMoudle.EndTime);
                    break;
                case 2://單人每日一次
                    OneLimitOnePerDay(playerData, targetScore, uiStageAccumulateMoudle.EndTime);
                    break;
                case 3: //無限制
                    NoLimit(playerData, targetScore, uiStageAccumulateMoudle.EndTime);
                    break;

                default:
                    Log.Debug("reward count type error: countType " + countType);
                    return;
            }
        }


        /// <summary>
        /// Rule for type5 1: when status equals type2, every stage is claimed and only message 3311
        /// shows. Otherwise a value at or above the stage target goes through the backpack check to
        /// a reward request, and a lower value shows 3313 once the deadline is reached, or 3314
        /// before it.
        /// </summary>
        private void GetLimitOne(EventData playerData, int targetScore, int endTime)
        {
            if (playerData.status == _stageAccumulateDesignData.type2) //全領取狀態
            {
                List<PopupBtnData> btnDataList = new List<PopupBtnData>();
                btnDataList.Add(new PopupBtnData(DefString.Confirm, null));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3311,
                                                                                     DefString.GetString(3311),
                                                                                     btnDataList,
                                                                                     null);
                return;
            }

            // With status 1 and a stage target of 200, a value of 250 qualifies; the request
            // carries only the event id.
            if (playerData.value >= targetScore)
            {
                /**偵測背包已存在物品、是否達成背包上線 */
                for (int i = 0; i < _itemDetailList.Count; i++)
                {
                    ItemDetail itemDetail = _itemDetailList[i];
                    // Blocks the request when any listed item has a Type other than 1 or 5, is not
                    // already held, and the backpack reports too little space; ExpandAskPopup runs
                    // and the method returns.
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
                // The deadline matters only when the value is short of the target; a qualifying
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
        /// Differs from GetLimitOne only in showing message 3315 when all stages are claimed.
        /// </summary>
        private void OneLimitOnePerDay(EventData playerData, int targetScore, int endTime)
        {
            if (playerData.status == _stageAccumulateDesignData.type2) //全領取狀態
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
        /// Has no all-claimed check: once status reaches type2, the target stays the last stage's
        /// score, so a qualifying value still sends a request on every click.
        /// </summary>
        private void NoLimit(EventData playerData, int targetScore, int endTime)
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
