/*
 * Displays a player's credit transfer history, with three filter tabs, an info popup and the
 * player's credit shown as a sprite or a number. Show locks all input, subscribes to the bank's
 * credit-history reply, sends the request and prepares labels. The panel only activates in
 * ReplyBankGetCreditHistory, which releases that lock and, on a zero result, takes UI and global
 * locks, plays the opening tween and fills the list. Hide unsubscribes and plays the closing
 * tween, releasing those locks and deactivating once it finishes. While the info popup is open,
 * _popupEnabled blocks tab, info and close clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.RpcImplement;
using Game.Core.Common;
using Game.Project;
using Game.Core.Gui.Panel;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Gui.Component;
using Game.Core.Scene;
using Game.Project.Player.Bank;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelCreditHistory : PanelBase
    {
        /// <summary>
        /// SetTopBtnBackground first gives all three tabs the disabled sprite, then gives only the
        /// selected tab the enabled sprite.
        /// </summary>
        const string TabDisabldSpriteName = "btn_credibility1";
        const string TabEnabldSpriteName = "btn_credibility2";

        [SerializeField] UIPlayTween _mainViewTween = null;
        [SerializeField] UIPlayTween _infoViewTween = null;

        [SerializeField] UjScrollView _scrollView = null;
        [SerializeField] UjScrollView _popupWindowScrollView = null;
        [SerializeField] UILabel _popupWindowTitleLabel = null;
        [SerializeField] UILabel _popupWindowContentLabel = null;

        [SerializeField] UIButton _showAllBtn = null;
        [SerializeField] UIButton _showTransgferOutBtn = null;
        [SerializeField] UIButton _showTransferInBtn = null;
        [SerializeField] UIButton _infoBtn = null;
        [SerializeField] UIButton _closeBtn = null;
        [SerializeField] UILabel _noteLabel = null;
        
        [SerializeField] GameObject _popupWindow = null;
        [SerializeField] UIButton _popupWindowConfirmBtn = null;

        [SerializeField] UILabel _nameLabel = null;
        [SerializeField] UILabel _creditLabel = null;
        [SerializeField] UISprite _creditSprite = null;
        [SerializeField] UILabel _showAllBtnLabel = null;
        [SerializeField] UILabel _showTransgferOutBtnLabel = null;
        [SerializeField] UILabel _showTransferInBtnLabel = null;
        [SerializeField] UISprite _showAllBtnSprite = null;
        [SerializeField] UISprite _showTransgferOutBtnSprite = null;
        [SerializeField] UISprite _showTransferInBtnSprite = null;

        /// <summary>
        /// Built in OnPanelStart. PlayListTweener reads each module's PlayTween, its per-direction
        /// lock key and its forward and reverse tween groups.
        /// </summary>
        PlayTweenData _mainViewTweenModule;
        PlayTweenData _infoViewTweenModule;                
        /// <summary>
        /// Set true by OnInfoBtnClick. It is cleared only after the popup's closing tween finishes,
        /// so clicks stay blocked during that animation too.
        /// </summary>
        bool _popupEnabled = false;
        /// <summary>
        /// Saved by Show and read when Hide's closing tween finishes, to decide whether the title
        /// panel is shown again.
        /// </summary>
        bool _afterHideToOpenTitle = false;
        /// <summary>
        /// The list for the current tab. SetCreditRecord indexes into it, so SetCreditHistory
        /// assigns it before handing its Count to the scroll view.
        /// </summary>
        List<CreditRecord> _data;

        TopBtnType _nowTopBtnType = TopBtnType.All;

        enum TopBtnType
        {
            All = 0,
            TransferOut,
            TransferIn,
        }

        protected override void OnPanelAwake()
        {

        }

        protected override void OnPanelStart()
        {
            _mainViewTweenModule = new PlayTweenData(
                "CreditHistoryTween",
                _mainViewTween,
                0,
                1);

            _infoViewTweenModule = new PlayTweenData(
                "CreditHistoryTween",
                _infoViewTween,
                0,
                1);
        }

        protected override void OnPanelEnable()
        {
            // Returns early only when the panel is not active but is ready. In every other case
            // the button handlers are attached.
            if (!IsActive && IsReady)
            {
                return;
            }
            UIEventListenerEnabled(true);
        }

        protected override void OnPanelDisable()
        {
            // Mirror of OnPanelEnable: handlers are detached unless the panel is both active and
            // ready.
            if (IsActive && IsReady)
            {
                return;
            }
            UIEventListenerEnabled(false);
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

        public void Show(string playerName, string playerUid, bool afterHideToOpenTitle = false)
        {
            // This lock stays held until the server reply arrives; ReplyBankGetCreditHistory
            // releases it on both success and error.
            SingletonBase<LockManager>.Instance.LockAll("CreditHistoryAll");
 
            // The reply handler is registered before the request goes out, so it is in place
            // whenever the reply event fires.
            RpcListener(true);
            RpcSender.BankGetCreditHistory(playerUid);

            // Each opening starts on the All tab; InitUI then paints the tab sprites to match.
            _nowTopBtnType = TopBtnType.All;

            _afterHideToOpenTitle = afterHideToOpenTitle;
            InitUI();
            SetTitle(playerName);       
        }

        public void Hide()
        {
            RpcListener(false);

            // Runs when the closing tween finishes. It releases the UI and global locks that
            // ReplyBankGetCreditHistory took on success, then deactivates the panel.
            var callback = new EventDelegate.Callback(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockUI("CreditHistoryUi");
                SingletonBase<LockManager>.Instance.UnlockGlobal("CreditHistorySystem");

                SetActive(false);

                if (_afterHideToOpenTitle)
                {
                    // Undoes the PanelTitle.Hide call made when the reply succeeded.
                    SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
                }
            });

            PlayListTweener(false, _mainViewTweenModule, callback);
        }

        void SetTitle(string playerName)
        {
            _nameLabel.text = playerName;
            // Only x is pinned, to -25; the label keeps its current y.
            _nameLabel.transform.localPosition = new Vector2(-25, _nameLabel.transform.localPosition.y);
        }

        void SetCredit()
        {
            var credit = SingletonBase<PlayerData>.Instance.Bank.SearchedCredit;

            // A nonzero Type is shown only as that type's sprite, with an empty label. Type 0
            // shows the number in parentheses with no sprite, e.g. GetCredit() of 85 gives the
            // text " (85)".
            if (credit.Type != 0)
            {
                _creditLabel.text = string.Empty;
                string _sprName = CreditType.GetSpriteName(credit.Type);
                _creditSprite.spriteName = _sprName;
            }
            else
            {            
                _creditLabel.text  = string.Format(" ({0})", credit.GetCredit());
                _creditSprite.spriteName = null;
            }
        }
        
        void InitUI()
        {
            // Every label is filled from DefString by numeric id, so changing the text means
            // changing those string entries.
            _noteLabel.text = DefString.GetString(3159); 

            _showAllBtnLabel.text = DefString.GetString(3163); 
            _showTransgferOutBtnLabel.text = DefString.GetString(3160); 
            _showTransferInBtnLabel.text = DefString.GetString(3161); 
            _popupWindowTitleLabel.text = DefString.GetString(3164); 
            _popupWindowContentLabel.text = DefString.GetString(3165); 

            SetTopBtnBackground();
        }

        void SetTopBtnBackground()
        {
            _showAllBtnSprite.spriteName = TabDisabldSpriteName;
            _showTransgferOutBtnSprite.spriteName = TabDisabldSpriteName;
            _showTransferInBtnSprite.spriteName = TabDisabldSpriteName;

            // All falls into the default branch, so any value other than TransferOut or TransferIn
            // highlights the All tab.
            switch (_nowTopBtnType)
            {
                case TopBtnType.TransferOut:
                    _showTransgferOutBtnSprite.spriteName = TabEnabldSpriteName;
                    break;
                case TopBtnType.TransferIn:
                    _showTransferInBtnSprite.spriteName = TabEnabldSpriteName;
                    break;
                default:
                    _showAllBtnSprite.spriteName = TabEnabldSpriteName;
                    break;
            }
        }

        void SetCreditHistory()
        {
            // Each tab reads a different list from the bank data that the reply has just filled.
            switch (_nowTopBtnType)
            {
                case TopBtnType.TransferOut:
                    _data = SingletonBase<PlayerData>.Instance.Bank.GetTransferOutCreditHistory();
                    break;
                case TopBtnType.TransferIn:
                    _data = SingletonBase<PlayerData>.Instance.Bank.GetTransferInCreditHistory();
                    break;
                default:
                    _data = SingletonBase<PlayerData>.Instance.Bank.GetAllCreditHistory();
                    break;
            }

            // The view is repositioned with no item callback first. It is then asked for
            // _data.Count items, each filled through SetCreditRecord; an empty list gives zero
            // items.
            _scrollView.Reposition((UjScrollView.OnItemUpdate)null);
            _scrollView.SetContent<GridItemCreditRecord>(_data.Count, SetCreditRecord, false);
        }

        void SetCreditRecord(GridItemCreditRecord gridItem, int idx)
        {
            // idx comes from the scroll view and must lie within _data as loaded by the latest
            // SetCreditHistory.
            gridItem.Idx = idx;
            var data = _data[idx];
            gridItem.SetInfo(data);
        }

        void PlayListTweener(bool isForward, PlayTweenData tweenModule, EventDelegate.Callback finishCb = null)
        {
            var tween = tweenModule.PlayTween;

            // With no tween, no lock is taken and finishCb never runs, so a caller's finish logic
            // (for example Hide's unlock and deactivate) is skipped.
            if (tween == null)
            {
                Log.Warn("playTween is null.");
                return; 
            }

            // A lock is taken for the direction's key and held until the tween finishes. The
            // unlock is queued before finishCb, so input is unlocked by the time the caller's
            // callback runs.
            var key = tweenModule.GetLockKey(isForward);
            SingletonBase<LockManager>.Instance.LockAll(key);

            var removeLockCb = new EventDelegate.Callback(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(key);
            });

            // The final true registers the callback as one-shot, so repeated plays do not pile up
            // handlers on onFinished.
            EventDelegate.Add(tween.onFinished, removeLockCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(tween.onFinished, new EventDelegate(finishCb), true);
            }

            // Direction picks the group to play: ForwardTweenGroup for opening, ReverseTweenGroup
            // for closing.
            tween.tweenGroup = isForward ? tweenModule.ForwardTweenGroup : tweenModule.ReverseTweenGroup;
            tween.Play(true);
        }

        public void UIEventListenerEnabled(bool enabled)
        {
            if (enabled)
            {
                // AddMissingComponent ensures a listener exists. Assigning onClick, and using
                // EventDelegate.Set, replaces handlers instead of adding to them, so enabling
                // twice does not double-fire clicks.
                _showAllBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnTopBtnClick;
                _showTransgferOutBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnTopBtnClick;
                _showTransferInBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnTopBtnClick;
                EventDelegate.Set(_infoBtn.onClick, OnInfoBtnClick);
                EventDelegate.Set(_closeBtn.onClick, OnCloseBtnClick);
                EventDelegate.Set(_popupWindowConfirmBtn.onClick, OnPopupWindowConfirmBtnClick);
            }
            else
            {
                // The disable path may still create the listener component, then clears its click
                // handler.
                _showAllBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
                _showTransgferOutBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
                _showTransferInBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
                EventDelegate.Remove(_infoBtn.onClick, OnInfoBtnClick);
                EventDelegate.Remove(_closeBtn.onClick, OnCloseBtnClick);
                EventDelegate.Remove(_popupWindowConfirmBtn.onClick, OnPopupWindowConfirmBtnClick);
            }
        }

        void OnPopupWindowConfirmBtnClick()
        {
            // Hides the popup object and reopens the panel to clicks only after the reverse info
            // tween completes.
            var callback = new EventDelegate.Callback(() =>
            {
                _popupWindow.gameObject.SetActive(false);
                _popupEnabled = false;
            });

            PlayListTweener(false, _infoViewTweenModule, callback);
        }

        /// <summary>
        /// The tab is chosen by the clicked object's name. An unrecognised name is logged and
        /// ignored, and clicking the current tab does nothing, so the list is only rebuilt on a
        /// real change.
        /// </summary>
        void OnTopBtnClick(UnityEngine.Object e)
        {
            if(_popupEnabled)
            {
                return;
            }

            TopBtnType nextTopBtnType;
            if (e.name == "btn_all")
            {
                nextTopBtnType = TopBtnType.All;
            }
            else if(e.name == "btn_out")
            {
                nextTopBtnType = TopBtnType.TransferOut;
            }
            else if(e.name == "btn_in")
            {
                nextTopBtnType = TopBtnType.TransferIn;
            }
            else
            {
                Log.Error("unknown btn name:{0}", e.name);
                return;
            }

            if (nextTopBtnType == _nowTopBtnType)
            {
                return;
            }

            _nowTopBtnType = nextTopBtnType;

            SetCreditHistory();
            SetTopBtnBackground();
        }

        void OnInfoBtnClick()
        {
            if(_popupEnabled)
            {
                return;
            }

            // The flag is set before the tween starts, so further clicks are refused at once. The
            // popup scroll view is then given a single item with no per-item callback.
            _popupEnabled = true;
            PlayListTweener(true, _infoViewTweenModule);
            _popupWindowScrollView.Reposition((UjScrollView.OnItemUpdate)null);
            _popupWindowScrollView.SetContent(1, (UjScrollView.OnItemUpdate)null, false);
        }

        void OnCloseBtnClick()
        {
            if(_popupEnabled)
            {
                return;
            }

            Hide();
        }


        #region RPC

        /// <summary>
        /// Builds either an add or a remove action and applies it to the credit-history reply
        /// event. When adding, the HasListener check keeps repeated Show calls from registering the
        /// handler twice.
        /// </summary>
        public void RpcListener(bool enabled)
        {
            System.Action<int, System.Action<BankEvent>> func;

            if (enabled)
            {
                func = delegate (int bankEventTypeId, System.Action<BankEvent> bankEventAction)
                {
                    if (!SingletonBase<PlayerData>.Instance.Bank.Event.HasListener(bankEventTypeId, bankEventAction))
                    {
                        SingletonBase<PlayerData>.Instance.Bank.Event.AddListener(bankEventTypeId, bankEventAction);
                    }
                };
            }
            else
            {
                func = delegate (int bankEventTypeId, System.Action<BankEvent> bankEventAction)
                {
                    SingletonBase<PlayerData>.Instance.Bank.Event.RemoveListener(bankEventTypeId, bankEventAction);
                };
            }

            func((int)BankEventType.ReplyBankGetCreditHistory, ReplyBankGetCreditHistory);
        }

        /// <summary>
        /// paramsList[0] holds the result code. Any nonzero value shows a message box with one
        /// confirm button and returns without activating the panel or filling the list.
        /// </summary>
        void ReplyBankGetCreditHistory(BankEvent e)
        {
            SingletonBase<LockManager>.Instance.UnlockAll("CreditHistoryAll");

            var result = (int)e.paramsList[0];

            if (result != 0)
            {
                var btnDataList = new List<PopupBtnData>()
                {
                    new PopupBtnData(DefString.Confirm),
                };

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(218), btnDataList, null);
                return;
            }

            // On success the title panel is hidden and the UI and global locks are taken; Hide's
            // finish callback releases both.
            SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            SingletonBase<LockManager>.Instance.LockUI("CreditHistoryUi");
            SingletonBase<LockManager>.Instance.LockGlobal("CreditHistorySystem");

            SetActive(true);

            // The info popup always starts closed when the panel opens.
            _popupWindow.SetActive(false);

            PlayListTweener(true, _mainViewTweenModule);
            // The list and credit display are filled only after the reply, because both read bank
            // data loaded by it.
            SetCreditHistory();
            SetCredit();
        }

        #endregion
    }
}
