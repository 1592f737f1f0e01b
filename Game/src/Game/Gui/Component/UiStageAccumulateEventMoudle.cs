/*
 * Drives one tab of a stage-accumulation event panel: it shows the current stage's rewards in a
 * one-, two- or three-slot layout, places gift markers along a progress slider, sets up the final
 * gift and runs a one-second countdown label. Callers must assign StageAccumulateDesignData and
 * PlayerStage, and should register the claim callback through SetOnClickFunction, before calling
 * SetFinalGift or SetRewardIconStageBar, because both read these to choose each gift's state and
 * click handler. Reward detail popups read stage{N}_item fields from the design data by
 * reflection. The reward setters store the shown items in _items so ClickItemIcon can map a
 * clicked slot back to its item, and the countdown keeps its remaining seconds in _countdown and
 * ticks through Unity's InvokeRepeating.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiStageAccumulateEventMoudle : MonoBehaviour
    {
        [SerializeField]
        private GameObject _onObj;

        [SerializeField]
        UISprite _oneItemIcon;

        /// <summary>
        /// Slot arrays for the two- and three-item layouts are indexed in the same order as the
        /// items passed to SetRewardItemTwo and SetRewardItemThree, so each array needs at least
        /// two or three entries.
        /// </summary>
        [SerializeField]
        UISprite[] _twoItemIcon;

        [SerializeField]
        UISprite[] _threeItemIcon;

        [SerializeField]
        UISprite _oneItemStampIcon;

        [SerializeField]
        UISprite[] _twoItemStampIcon;

        [SerializeField]
        UISprite[] _threeItemStampIcon;

        /// <summary>
        /// MM icons replace the normal icon for items whose Type is 5 and are filled by
        /// GameFunc.SetMMIconAtlas from the item's CaseNo, with the stamp icon shown on top.
        /// </summary>
        [SerializeField]
        UISprite _oneItemMMIcon;

        [SerializeField]
        UISprite[] _twoItemMMIcon;

        [SerializeField]
        UISprite[] _threeItemMMIcon;

        [SerializeField]
        UILabel _oneItemNum;

        [SerializeField]
        UILabel[] _twoItemNum;

        [SerializeField]
        UILabel[] _threeItemNum;

        [SerializeField]
        GameObject _oneItemBtn;

        [SerializeField]
        GameObject[] _twoItemBtn;

        [SerializeField]
        GameObject[] _threeItemBtn;

        /// <summary>
        /// Markers for the intermediate stages along the slider; SetRewardIconStageBar needs at
        /// least totalStage - 1 entries, each carrying a UiEventGift component.
        /// </summary>
        [SerializeField]
        GameObject[] _gift;

        [SerializeField]
        GameObject _giftFinal;

        [SerializeField]
        UISprite _giftFinalIcon;

        [SerializeField]
        UISprite _giftFinalStampIcon;

        [SerializeField]
        UISprite _giftFinalMMIcon;

        /// <summary>
        /// The black, Get-hint and Got-hint icons together show the final gift's state as chosen in
        /// SetFinalGift.
        /// </summary>
        [SerializeField]
        UISprite _giftFinalBlackIcon;

        [SerializeField]
        UISprite _giftFinalGetHineIcon;

        [SerializeField]
        UISprite _giftFinalGotHineIcon;

        [SerializeField]
        UILabel _giftFinalItemNum;

        [SerializeField]
        UISlider _slider;

        [SerializeField]
        UISprite _sprite;

        [SerializeField]
        UILabel _timeLabel;

        [SerializeField]
        UILabel _descriptionLabel;

        [SerializeField]
        UILabel _accumulateLabel;

        [SerializeField]
        GameObject _oneItem;

        [SerializeField]
        GameObject _twoItem;

        [SerializeField]
        GameObject _threeItem;

        private Int32 _eventId = 0;

        private Int32 _stageAccumulateId = 0;

        private Int32 _playerStage = 0;

        private Int32 _playerValue = 0;

        private Int32 _targetScore = 0;

        /// <summary>
        /// Read by SetFinalGift, ShowRewardIconInfo and ClickFinalRewardIcon, so it must be
        /// assigned before any of them runs; its type2 value is compared against stage numbers to
        /// find the final stage.
        /// </summary>
        private Game.Form.Row.EventStageAccumulateDesignData _stageAccumulateDesignData = null;

        private Int32 _endTime = 0;

        /// <summary>
        /// Claim callback attached only to the gift for stage PlayerStage + 1 once that stage is
        /// reached, so rewards can only be claimed in order; it is null until assigned here or
        /// through SetOnClickFunction.
        /// </summary>
        public UJUIEventListener.VoidDelegate _clickFunction = null;

        public UISprite Sprite { set { _sprite = value; } get { return _sprite; } }

        public UILabel TimeLabel { set { _timeLabel = value; } get { return _timeLabel; } }

        public UILabel DescriptionLabel { set { _descriptionLabel = value; } get { return _descriptionLabel; } }

        public UILabel AccumulateLabel { set { _accumulateLabel = value; } get { return _accumulateLabel; } }

        public GameObject OneItem { set { _oneItem = value; } get { return _oneItem; } }

        public GameObject TwoItem { set { _twoItem = value; } get { return _twoItem; } }

        public GameObject ThreeItem { set { _threeItem = value; } get { return _threeItem; } }

        public Int32 EventId { set { _eventId = value; } get { return _eventId; } }

        public Int32 StageAccumulateId { set { _stageAccumulateId = value; } get { return _stageAccumulateId; } }

        public Int32 PlayerStage { set { _playerStage = value; } get { return _playerStage; } }

        public Int32 PlayerValue { set { _playerValue = value; } get { return _playerValue; } }

        public Int32 TargetScore { set { _targetScore = value; } get { return _targetScore; } }

        public Game.Form.Row.EventStageAccumulateDesignData StageAccumulateDesignData { set { _stageAccumulateDesignData = value; } get { return _stageAccumulateDesignData; } }

        public Int32 EndTime { set { _endTime = value; } get { return _endTime; } }

        //設定Tab開啟的時候外觀
        public void SetTabEnabled()
        {
            _onObj.SetActive(true);
        }

        //設定Tab關閉(false)的時候外觀
        public void SetTabDisabled()
        {
            _onObj.SetActive(false);
        }

        //設定1種獎勵道具類型
        public void SetRewardItemOne(Project.Data.ItemDetail item)
        {
            // Only one of the three layouts is active at a time; each reward setter turns the
            // other two off.
            _oneItem.SetActive(true);
            _twoItem.SetActive(false);
            _threeItem.SetActive(false);
            _oneItemNum.text = item.Amount.ToString();
            // Replacing _items on every call keeps ClickItemIcon's index 0 pointing at this item.
            _items = new Project.Data.ItemDetail[] { item };
            // AddMissingComponent reuses an existing listener, so repeated calls replace onClick
            // instead of adding another one.
            _oneItemBtn.AddMissingComponent<UIEventListener>().onClick = ClickItemIcon;
            // Both branches set all three icon objects, so a reused slot never keeps the previous
            // item's look.
            if (item.Type == 5)
            {
                GameFunc.SetMMIconAtlas(_oneItemMMIcon, Convert.ToInt32(item.CaseNo), 0);
                _oneItemMMIcon.gameObject.SetActive(true);
                _oneItemIcon.gameObject.SetActive(false);
                _oneItemStampIcon.gameObject.SetActive(true);
            }
            else
            {
                _oneItemIcon.spriteName = item.Icon;
                _oneItemMMIcon.gameObject.SetActive(false);
                _oneItemIcon.gameObject.SetActive(true);
                _oneItemStampIcon.gameObject.SetActive(false);
            }
        }

        //設定2種獎勵道具類型
        public void SetRewardItemTwo(Project.Data.ItemDetail item1, Project.Data.ItemDetail item2)
        {
            _oneItem.SetActive(false);
            _twoItem.SetActive(true);
            _threeItem.SetActive(false);
            // Index i runs in step over these arrays, _items and the slot arrays, so slot 0 always
            // shows item1.
            string[] idNum = new string[2] { item1.Amount.ToString(), item2.Amount.ToString() };
            string[] iconName = new string[2] { item1.Icon, item2.Icon };
            _items = new Project.Data.ItemDetail[] { item1, item2 };
            for (int i = 0; i < 2; i++)
            {
                _twoItemNum[i].text = idNum[i];
                _twoItemIcon[i].spriteName = iconName[i];
                _twoItemBtn[i].AddMissingComponent<UIEventListener>().onClick = ClickItemIcon;
                if (_items[i].Type == 5)
                {
                    GameFunc.SetMMIconAtlas(_twoItemMMIcon[i], Convert.ToInt32(_items[i].CaseNo), 0);
                    _twoItemMMIcon[i].gameObject.SetActive(true);
                    _twoItemIcon[i].gameObject.SetActive(false);
                    _twoItemStampIcon[i].gameObject.SetActive(true);
                }
                else
                {
                    _twoItemIcon[i].spriteName = _items[i].Icon;
                    _twoItemMMIcon[i].gameObject.SetActive(false);
                    _twoItemIcon[i].gameObject.SetActive(true);
                    _twoItemStampIcon[i].gameObject.SetActive(false);
                }
            }
        }

        //設定3種獎勵道具類型
        public void SetRewardItemThree(Project.Data.ItemDetail item1, Project.Data.ItemDetail item2, Project.Data.ItemDetail item3)
        {
            _oneItem.SetActive(false);
            _twoItem.SetActive(false);
            _threeItem.SetActive(true);
            // Same per-slot filling as the two-item layout, run over three slots.
            string[] idNum = new string[3] { item1.Amount.ToString(), item2.Amount.ToString(), item3.Amount.ToString() };
            string[] iconName = new string[3] { item1.Icon, item2.Icon, item3.Icon };
            _items = new Project.Data.ItemDetail[] { item1, item2, item3 };
            for (int i = 0; i < 3; i++)
            {
                _threeItemNum[i].text = idNum[i];
                _threeItemIcon[i].spriteName = iconName[i];
                _threeItemBtn[i].AddMissingComponent<UIEventListener>().onClick = ClickItemIcon;
                if (_items[i].Type == 5)
                {
                    GameFunc.SetMMIconAtlas(_threeItemMMIcon[i], Convert.ToInt32(_items[i].CaseNo), 0);
                    _threeItemMMIcon[i].gameObject.SetActive(true);
                    _threeItemIcon[i].gameObject.SetActive(false);
                    _threeItemStampIcon[i].gameObject.SetActive(true);
                }
                else
                {
                    _threeItemIcon[i].spriteName = _items[i].Icon;
                    _threeItemMMIcon[i].gameObject.SetActive(false);
                    _threeItemIcon[i].gameObject.SetActive(true);
                    _threeItemStampIcon[i].gameObject.SetActive(false);
                }
            }
        }

        //設定點擊事件中的動作
        public void SetOnClickFunction(UJUIEventListener.VoidDelegate action)
        {
            _clickFunction = action;
        }

        public void SetFinalGift(Project.Data.ItemDetail item, Int32 reachStage)
        {
            // A null item only logs and returns, leaving the final gift exactly as it was.
            if (item == null)
            {
                TitanUtil.Log.Debug("item is null");
                return;
            }
            _giftFinal.SetActive(true);
            _giftFinalItemNum.text = item.Amount.ToString();
            if (item.Type == 5)
            {
                GameFunc.SetMMIconAtlas(_giftFinalMMIcon, Convert.ToInt32(item.CaseNo), 0);
                _giftFinalMMIcon.gameObject.SetActive(true);
                _giftFinalIcon.gameObject.SetActive(false);
                _giftFinalStampIcon.gameObject.SetActive(true);
            }
            else
            {
                _giftFinalIcon.spriteName = item.Icon;
                _giftFinalMMIcon.gameObject.SetActive(false);
                _giftFinalIcon.gameObject.SetActive(true);
                _giftFinalStampIcon.gameObject.SetActive(false);
            }
            // The player's claimed stage already equals the final stage, so the gift is shown as
            // claimed and clicks are removed.
            if (_playerStage == _stageAccumulateDesignData.type2)
            {
                _giftFinalBlackIcon.gameObject.SetActive(true);
                _giftFinalGotHineIcon.gameObject.SetActive(true);
                _giftFinalGetHineIcon.gameObject.SetActive(false);
                _giftFinal.AddMissingComponent<UJUIEventListener>().onClick = null;
            }
            else
            {
                _giftFinalBlackIcon.gameObject.SetActive(false);
                // The final stage has been reached but not claimed, so the Get hint shows; it is
                // claimable only when it is the very next stage, otherwise a click explains that
                // an earlier reward must be claimed first.
                if (reachStage == _stageAccumulateDesignData.type2)
                {
                    _giftFinalGotHineIcon.gameObject.SetActive(false);
                    _giftFinalGetHineIcon.gameObject.SetActive(true);
                    if (reachStage == (PlayerStage + 1))
                    {
                        _giftFinal.AddMissingComponent<UJUIEventListener>().onClick = _clickFunction;
                    }
                    else
                    {
                        _giftFinal.AddMissingComponent<UJUIEventListener>().onClick = NeedGetLastReward;
                    }
                }
                else
                {
                    // Not reached yet: no hint is shown and a click only previews the final
                    // stage's rewards.
                    _giftFinalGotHineIcon.gameObject.SetActive(false);
                    _giftFinalGetHineIcon.gameObject.SetActive(false);
                    _giftFinal.AddMissingComponent<UJUIEventListener>().onClick = ClickFinalRewardIcon;
                }
            }
        }

        public void FinalRewardGet()
        {
            // Switches the final gift to its claimed look by hiding the Get hint, showing the
            // black overlay and removing the click handler.
            _giftFinalGetHineIcon.gameObject.SetActive(false);
            _giftFinalBlackIcon.gameObject.SetActive(true);
            _giftFinal.AddMissingComponent<UJUIEventListener>().onClick = null;
        }

        public void ShowRewardIconInfo(Int32 playerStage)
        {
            // Field names are built from the stage number, e.g. stage 3 reads stage3_item1 through
            // stage3_item3 and the matching stage3_item_num fields, so the design data must define
            // Int32 fields with these names for every stage passed in.
            System.Type type = _stageAccumulateDesignData.GetType();
            Int32 itemid1 = (Int32)type.GetField(String.Format("stage{0}_item1", playerStage)).GetValue(_stageAccumulateDesignData);
            Int32 itemid2 = (Int32)type.GetField(String.Format("stage{0}_item2", playerStage)).GetValue(_stageAccumulateDesignData);
            Int32 itemid3 = (Int32)type.GetField(String.Format("stage{0}_item3", playerStage)).GetValue(_stageAccumulateDesignData);
            string tileString = string.Empty;
            List<Project.Data.ItemDetail> itemDetails = new List<Project.Data.ItemDetail>();

            // Slots whose item id is zero or below are skipped, so the popup lists only configured
            // items, in slot order.
            if (itemid1 > 0)
            {
                Int32 itemnum1 = (Int32)type.GetField(String.Format("stage{0}_item_num1", playerStage)).GetValue(_stageAccumulateDesignData);
                Project.Data.ItemDetail itemDetail1 = Project.Manager.ItemManager.CreateItemDetail((uint)itemid1, (uint)itemnum1);
                tileString += itemDetail1.Name + " " + itemDetail1.Amount;
                itemDetails.Add(itemDetail1);
            }
            if (itemid2 > 0)
            {
                Int32 itemnum2 = (Int32)type.GetField(String.Format("stage{0}_item_num2", playerStage)).GetValue(_stageAccumulateDesignData);
                Project.Data.ItemDetail itemDetail2 = Project.Manager.ItemManager.CreateItemDetail((uint)itemid2, (uint)itemnum2);
                tileString += "\n" + itemDetail2.Name + " " + itemDetail2.Amount;
                itemDetails.Add(itemDetail2);
            }
            if (itemid3 > 0)
            {
                Int32 itemnum3 = (Int32)type.GetField(String.Format("stage{0}_item_num3", playerStage)).GetValue(_stageAccumulateDesignData);
                Project.Data.ItemDetail itemDetail3 = Project.Manager.ItemManager.CreateItemDetail((uint)itemid3, (uint)itemnum3);
                tileString += "\n" + itemDetail3.Name + " " + itemDetail3.Amount;
                itemDetails.Add(itemDetail3);
            }
            // The collected list goes to the shared get-item popup.
            Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PopupWndMgr.GetItem.Show(itemDetails, null, false, true);
        }

        public void ClickFinalRewardIcon(GameObject go)
        {
            // The final gift previews the stage numbered by type2.
            ShowRewardIconInfo(_stageAccumulateDesignData.type2);
        }

        //點擊中間的禮物圖
        public void ClickRewardIcon(GameObject go)
        {
            // The stage number was stored on the gift's UiEventGift by SetRewardIconStageBar.
            UiEventGift script = go.GetComponent<UiEventGift>();
            ShowRewardIconInfo(script.Stage);
        }

        //需領取上一個獎勵
        public void NeedGetLastReward(GameObject go)
        {
            // Shown when a reached stage is clicked while an earlier stage's reward is still
            // unclaimed.
            Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(Common.DefString.GetString(3318));
        }

        //設定進度槽
        public void SetRewardStageBar(Int32 reachStage, Int32 playerScore, Int32 finishStageScroe, Int32 unfinishedTargetScroe, Int32 totalStage)
        {
            // Fill is the count of reached stages plus the fraction of the current one, over all
            // stages; e.g. reachStage 2, score 150, finished 100, target 100 and 4 stages give (2
            // + 0.5) / 4 = 0.625.
            Int32 diffrentScore = playerScore - finishStageScroe;
            float v = (float)diffrentScore / (float)unfinishedTargetScroe;
            _slider.value = ((float)reachStage + v) / (float)totalStage;
        }

        public void SetRewardIconStageBar(Int32 reachStage, Int32 totalStage)
        {
            // Every marker first returns to x = -400 and is hidden, because positions below are
            // added with +=, and without this reset repeated calls would keep pushing markers
            // right.
            for(int i = 0; i < _gift.Length; i++)
            {
                _gift[i].SetActive(false);
                _gift[i].transform.localPosition = new Vector3(-400, 0, 0);
            }
            UISprite sliderBg = _slider.backgroundWidget as UISprite;
            // Width is the background's pixel width times its x scale, truncated to an integer.
            Int32 tempWidth = sliderBg.width;
            tempWidth = (Int32)(tempWidth * sliderBg.transform.localScale.x);
            // Integer spacing per stage; e.g. a scaled width of 800 with 4 stages gives 200,
            // putting markers for stages 1 to 3 at x = -200, 0 and 200.
            Int32 addWidth = tempWidth / totalStage;
            // Only stages 1 to totalStage - 1 get markers; the last stage is the final gift
            // handled by SetFinalGift.
            for (int i = 0; i < totalStage - 1; i++)
            {
                Int32 addStage = i + 1;
                Int32 addPos = addStage * addWidth;
                _gift[i].transform.localPosition += new Vector3(addPos, 0, 0);
                _gift[i].SetActive(true);
                UiEventGift script = _gift[i].GetComponent<UiEventGift>();
                script.Stage = addStage;
                // Stages up to PlayerStage are claimed, those up to reachStage are available, and
                // the rest are locked and only preview their rewards on click.
                if (addStage <= PlayerStage)
                {
                    script.Setgot();
                    _gift[i].AddMissingComponent<UJUIEventListener>().onClick = null;
                }
                else if (addStage <= reachStage)
                {
                    script.SetAvailable();
                    // Only the next unclaimed stage gets the claim callback; later reached stages
                    // show the earlier-reward message instead.
                    if (addStage == (PlayerStage + 1))
                    {
                        _gift[i].AddMissingComponent<UJUIEventListener>().onClick = _clickFunction;
                    }
                    else
                    {
                        _gift[i].AddMissingComponent<UJUIEventListener>().onClick = NeedGetLastReward;
                    }
                }
                else
                {
                    script.SetUnavailable();
                    _gift[i].AddMissingComponent<UJUIEventListener>().onClick = ClickRewardIcon;
                }
            }
        }

        /// <summary>
        /// Items last passed to a SetRewardItem method, in slot order; read by ClickItemIcon.
        /// </summary>
        private Project.Data.ItemDetail[] _items;
        //點擊獎勵Icon
        public void ClickItemIcon(GameObject go)
        {
            Project.Data.ItemDetail itemDetail = null;
            // The first button of each layout maps to index 0, the second to 1 and the third to 2.
            if (go == _oneItemBtn || go == _twoItemBtn[0] || go == _threeItemBtn[0])
            {
                itemDetail = _items[0];
            }
            else if (go == _twoItemBtn[1] || go == _threeItemBtn[1])
            {
                itemDetail = _items[1];
            }
            else if (go == _threeItemBtn[2])
            {
                itemDetail = _items[2];
            }
            Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(itemDetail);
        }

        //秒數轉字串
        public String SecConvertToTimeString(Int32 intSec)
        {
            // Splits seconds into days and clock parts; e.g. 90061 gives 1 day, 1 h, 1 min and 1
            // s, formatted as "1天01:01:01".
            int d = intSec / 3600 / 24;
            int h = intSec % 86400 / 3600;
            int m = intSec % 86400 % 3600 / 60;
            int s = intSec % 86400 % 3600 % 60;
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", d, h, m, s);
        }

        //初始化倒數
        public void InitCalculateCountdown(UInt32 timer)
        {
            // Stopping first cancels any running tick, so repeated calls never leave two repeating
            // invokes running.
            StopCountdown();    // 先停止倒數
            _countdown = CalaulateCountdown(timer);
            // Zero or negative input shows the label once; StopCountdown resets _countdown to 0,
            // so the text reads all zeros.
            if (_countdown <= 0)
            {
                StopCountdown();
                SetLabel(SecConvertToTimeString(_countdown));
                return;
            }
            StartCountdown();
        }

        private int CalaulateCountdown(UInt32 timer)
        {
            // Convert.ToInt32 throws OverflowException for values above Int32.MaxValue.
            return Convert.ToInt32(timer);
        }

        // 倒數
        private void Countdown()
        {
            // Runs once per second; on reaching zero it stops and shows the zero time, otherwise
            // it shows the remaining time.
            _countdown--;
            if (_countdown <= 0)
            {
                StopCountdown();
                SetLabel(SecConvertToTimeString(_countdown));
                return;
            }
            SetLabel(SecConvertToTimeString(_countdown));
        }
        // 停止倒數
        public void StopCountdown()
        {
            // Cancels by method name, so renaming Countdown requires changing this string and the
            // one in StartCountdown.
            CancelInvoke("Countdown");
            _countdown = 0;
        }
        // 開始倒數
        private void StartCountdown()
        {
            // With zero delay the first tick runs at once, so a timer of 3 shows 2 right away,
            // then 1, and stops at 0 two seconds later.
            InvokeRepeating("Countdown", 0f, 1f);
        }
        //設定Label
        public void SetLabel(String value)
        {
            // The remaining time is prefixed by localized string 3317 and two spaces.
            _timeLabel.text = Common.DefString.GetString(3317) + "  " + value;
        }
        /// <summary>
        /// Remaining seconds shared by InitCalculateCountdown, Countdown and StopCountdown.
        /// </summary>
        Int32 _countdown = 0;
    }
}
