/*
 * Drives the gold bank transfer form. It fills the account summary from player data and the VIP
 * design table. It keeps a local list of past payees for quick selection, validates a transfer
 * entry and asks the server for the payee's credit before a transfer goes ahead. Show wires the
 * shared enter button and the bank and info listeners, refreshes the data, plays the in-tween and
 * starts a five-second poll; Hide undoes each of these and plays the out-tween, so the two must be
 * called in pairs. A valid request stores the payee and the scaled amount on PanelGoldBank, where
 * ReplyTransfer reads them back once the server reports success.
 */
#region using
using System.Collections.Generic;
using System;

using UnityEngine;

using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Scene;
using Game.Core.Util;

using Game.Form.Row;
using Game.Form.Table;
using Game.Project;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Bank;
using Game.Common;
using Game.Gui.Panel;
using Game.RpcImplement;
#endregion

namespace Game.Gui.Component
{
   public class UiGoldBankInfo : MonoBehaviour
   {
        /// <summary>
        /// Unity's InvokeRepeating and CancelInvoke find the method by this string, so it must stay
        /// exactly equal to the polling method's name, spelling included.
        /// </summary>
        private const string _CHECK_FUNCTION_NAME = "CheckFrozenPropertes";

        [SerializeField]
        private UILabel _directionsLabel;

        [SerializeField]
        private UIButton _directionsBtn;

        [SerializeField]
        private UILabel _itemsLabel;

        [SerializeField]
        private UILabel _nowPropertyLabel;

        [SerializeField]
        private UILabel _transferMaxLabel;

        [SerializeField]
        private UILabel _transferRemainingQuota;

        [SerializeField]
        private UILabel _frozenPropertyLabel;

        [SerializeField]
        private UILabel _feeLabel;

        [SerializeField]
        private UIButton _payeeListBtn;

        [SerializeField]
        private GameObject _objPayeeNameList;

        [SerializeField]
        private UIPlayTween _uiPlayTweenPayeeNameList;
        
        [SerializeField]
        private UjScrollView _scrollView;

        [SerializeField]
        private UiGoldBankVipAndMobile _uiGoldBankVipAndMobile;

        [SerializeField]
        private UIPlayTween _uiPlayTween;
        
        [SerializeField]
        private UIInput _nameInput;

        [SerializeField]
        private UILabel _nameLabel;

        [SerializeField]
        private UIInput _amountInput;

        [SerializeField]
        private UILabel _amountLabel;

        [SerializeField]
        private UILabel _noVipLabel;

        [SerializeField]
        private UILabel _noMobileAuthorizedLabel;

        [SerializeField]
        private UISprite _creditSprite;

        private string _payeeName = null;

        /// <summary>
        /// Snapshot taken in Show and updated by the poll; a difference from the bank's current
        /// value triggers a redraw of the summary.
        /// </summary>
        private int _frozenPropertiesForCheck = 0;

        private int _transferredAmountForCheck = 0;

        /// <summary>
        /// Payees shown in the drop-down, in reverse of the bank's order; grid items refer back
        /// into it by index, so its order must match what the scroll view was last built from.
        /// </summary>
        private List<string> _nameList = new List<string>();

        /// <summary>
        /// Hooks up listeners that live as long as the component; the enter button is wired in Show
        /// and cleared in Hide because it belongs to the shared gold bank panel.
        /// </summary>
        private void Awake()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(_directionsBtn.gameObject).onClick = OnDirectionsBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_payeeListBtn.gameObject).onClick = OnPayeeListBtnClick;

            // The payee drop-down starts closed and opens only through the list button.
            _objPayeeNameList.gameObject.SetActive(false);

            _directionsLabel.text = DefString.GetString(3117);
            _itemsLabel.text = DefString.GetString(3120);
            
            NGUITools.AddMissingComponent<UJUIEventListener>(_nameInput.gameObject).onClick = OnInputClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_amountInput.gameObject).onClick = OnInputClick;

            _nameInput.defaultText = DefString.GetString(3118);
            _amountInput.defaultText = DefString.GetString(3119);
        }

        /// <summary>
        /// name, when given, prefills the payee field; finishCb runs once, after the in-tween ends.
        /// </summary>
        public void Show(string name = null, EventDelegate.Callback finishCb = null)
        {
            UIButton enterBtn = SingletonBase<SceneGlobal>.Instance.PanelGoldBank.EnterBtn;
            NGUITools.AddMissingComponent<UJUIEventListener>(enterBtn.gameObject).onClick = OnEnterBtnClick;

            NGUITools.AddMissingComponent<UJUIEventListener>(_creditSprite.gameObject).onClick = OnCreditBtnClick;

            SingletonBase<PlayerData>.Instance.Bank.Event.AddListener((int)BankEventType.ReplyTransfer, ReplyTransfer);
            SingletonBase<PlayerData>.Instance.Bank.Event.AddListener((int)BankEventType.ReplyGetCredit, ReplyGetCredit);

            SingletonBase<PlayerData>.Instance.Info.Event.AddListener((int)InfoEventType.RefreshVip, RefreshInfo);
            SingletonBase<PlayerData>.Instance.Info.Event.AddListener((int)InfoEventType.BindMobileNumChange, RefreshInfo);

            // Data and payee list are refreshed before the tween so the panel appears with current
            // values; the poll snapshots are taken afterwards so they match what InitData just
            // drew.
            InitData();
            ClosePayeeNameSelectOption();
            SetTransferPayeeList();

            PlayTweener(true, finishCb);

            ResetInputValue(name);

            _frozenPropertiesForCheck = SingletonBase<PlayerData>.Instance.Bank.GetFrozenPropertiesAmount();
            _transferredAmountForCheck = SingletonBase<PlayerData>.Instance.Bank.GetTransferredAmount();

            // The first check runs after five seconds, then every five seconds until Hide cancels
            // it.
            InvokeRepeating(_CHECK_FUNCTION_NAME, 5.0f, 5.0f);
        }

        /// <summary>
        /// Reverses Show: it clears the enter button's handler and removes the same four listeners,
        /// so a hidden view stops reacting to bank and info events.
        /// </summary>
        public void Hide(EventDelegate.Callback finishCb = null)
        {
            UIButton enterBtn = SingletonBase<SceneGlobal>.Instance.PanelGoldBank.EnterBtn;
            NGUITools.AddMissingComponent<UJUIEventListener>(enterBtn.gameObject).onClick = null;

            SingletonBase<PlayerData>.Instance.Bank.Event.RemoveListener((int)BankEventType.ReplyTransfer, ReplyTransfer);
            SingletonBase<PlayerData>.Instance.Bank.Event.RemoveListener((int)BankEventType.ReplyGetCredit, ReplyGetCredit);

            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener((int)InfoEventType.RefreshVip, RefreshInfo);
            SingletonBase<PlayerData>.Instance.Info.Event.RemoveListener((int)InfoEventType.BindMobileNumChange, RefreshInfo);

            if (IsInvoking(_CHECK_FUNCTION_NAME))
            {
                CancelInvoke(_CHECK_FUNCTION_NAME);
            }

            PlayTweener(false, finishCb);
        }

        /// <summary>
        /// Polls the bank for the frozen and transferred amounts and redraws only when either has
        /// changed since the last check. Both snapshots are updated before the redraw, so a change
        /// causes one redraw. The one local variable holds each reading in turn.
        /// </summary>
        private void CheckFrozenPropertes()
        {
            int newFrozenProperties;
            bool shouldUpdateInfo = false;

            newFrozenProperties = SingletonBase<PlayerData>.Instance.Bank.GetFrozenPropertiesAmount();

            if (newFrozenProperties != _frozenPropertiesForCheck)
            {
                _frozenPropertiesForCheck = newFrozenProperties;
                shouldUpdateInfo = true;
            }

            newFrozenProperties = SingletonBase<PlayerData>.Instance.Bank.GetTransferredAmount();

            if (newFrozenProperties != _transferredAmountForCheck)
            {
                _transferredAmountForCheck = newFrozenProperties;
                shouldUpdateInfo = true;
            }

            if (shouldUpdateInfo == true)
            {
                InitData();
            }
        }

        /// <summary>
        /// VIP and mobile binding changes can switch which message InitData shows, so either event
        /// redraws the whole summary.
        /// </summary>
        private void RefreshInfo(InfoEvent evt)
        {
            InitData();
        }

        private void ClosePayeeNameSelectOption()
        {
            _objPayeeNameList.SetActive(false);
        }

        private void OnInputClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            ClosePayeeNameSelectOption();
        }
        
        /// <summary>
        /// Replaces _nameList with the bank's list in reverse order. An empty bank list leaves
        /// _nameList as it was.
        /// </summary>
        private void SetTransferPayeeList()
        {
            List<string> payeeList = SingletonBase<PlayerData>.Instance.Bank.GetPayeeList();

            if (payeeList.Count > 0)
            {
                payeeList.Reverse();
                _nameList = payeeList;
            }
        }

        /// <summary>
        /// Hides every summary label so InitData can turn on just the set that applies.
        /// </summary>
        private void DisableAllLabelForInfo()
        {
            _noVipLabel.gameObject.SetActive(false);
            _noMobileAuthorizedLabel.gameObject.SetActive(false);
            _itemsLabel.gameObject.SetActive(false);
            _nowPropertyLabel.gameObject.SetActive(false);
            _transferMaxLabel.gameObject.SetActive(false);
            _transferRemainingQuota.gameObject.SetActive(false);
            _frozenPropertyLabel.gameObject.SetActive(false);
            _feeLabel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Chooses what the summary shows: without a bound mobile the no-mobile message wins
        /// whatever the VIP rank; with one, VIP rank 0 shows the no-VIP message and any other rank
        /// shows the transfer figures.
        /// </summary>
        private void InitData()
        {
            _uiGoldBankVipAndMobile.InitData();
            DisableAllLabelForInfo();

            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;
            bool isMobileBinded = SingletonBase<PlayerData>.Instance.Bank.IsMobileBind();

            if (isMobileBinded == false)
            {
                SetNoMobileAuthorizedInfo();
            }
            else
            {
                if (vipRank == 0)
                {
                    SetNoVipInfo();
                }
                else
                {
                    SetTransferInfo();
                }
            }            
        }

        private void SetNoVipInfo()
        {
            _noVipLabel.gameObject.SetActive(true);
            _noVipLabel.text = DefString.GetString(3153);
        }

        private void SetNoMobileAuthorizedInfo()
        {
            _noMobileAuthorizedLabel.gameObject.SetActive(true);
            _noMobileAuthorizedLabel.text = DefString.GetString(3154);
        }

        private void SetTransferInfo()
        {
            _itemsLabel.gameObject.SetActive(true);
            _nowPropertyLabel.gameObject.SetActive(true);
            _transferMaxLabel.gameObject.SetActive(true);
            _transferRemainingQuota.gameObject.SetActive(true);
            _frozenPropertyLabel.gameObject.SetActive(true);
            _feeLabel.gameObject.SetActive(true);

            int frozenGoldValue = SingletonBase<PlayerData>.Instance.Bank.GetFrozenPropertiesAmount();
            _frozenPropertyLabel.text = frozenGoldValue.ToString("N0");

            double nowGoldValue = SingletonBase<PlayerData>.Instance.Info.Gold;
            // Spendable gold is total gold minus frozen gold, clamped at zero; 1,000,000 gold with
            // 300,000 frozen shows 700,000.
            _nowPropertyLabel.text = System.Math.Max(0, nowGoldValue - frozenGoldValue).ToString("N0");

            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;
            VipDesignData vipData = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetVipDesignDataByVipRank(vipRank);

            // xfer_max counts units of 10,000 gold, and a negative value means no limit; 50 shows
            // as 500,000.
            int transferQuota = vipData.xfer_max;
            _transferMaxLabel.text = IsQuotaUnlimit(transferQuota) ? DefString.GetString(3133) : (vipData.xfer_max * 10000).ToString("N0");

            _feeLabel.text = vipData.fee_rate.ToString() + "%";

            if (IsQuotaUnlimit(transferQuota))
            {
                _transferRemainingQuota.text = DefString.GetString(3133);
            }
            else
            {
                int transferredAmount = SingletonBase<PlayerData>.Instance.Bank.GetTransferredAmount();
                // Remaining quota is the scaled limit minus what was already sent, clamped at
                // zero; a limit of 50 with 120,000 transferred shows 380,000.
                int transferRemainingQuota = transferQuota * 10000 - transferredAmount;
                _transferRemainingQuota.text = Mathf.Max(0, transferRemainingQuota).ToString("N0");
            }
        }

        /// <summary>
        /// Any negative quota from the VIP table counts as unlimited.
        /// </summary>
        private bool IsQuotaUnlimit(int quota)
        {
            return quota < 0;
        }

        private void OnDirectionsBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_TEACH_BTN);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.PopupDirections.Show();
        }

        private void OnPayeeListBtnClick(GameObject e)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_BANK_ADD_UESR_BTN);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // The button toggles: an open list closes, while a closed one is tweened in and
            // filled.
            bool isOpen = _objPayeeNameList.activeSelf;

            if (isOpen)
            {
                ClosePayeeNameSelectOption();
            }
            else
            {
                _uiPlayTweenPayeeNameList.Play(true);

                ShowPayeeNameList();
            }
        }

        /// <summary>
        /// Rebuilds the grid with one item per name, so after a deletion the items are numbered
        /// from 0 again and their Idx values match _nameList.
        /// </summary>
        private void ShowPayeeNameList()
        {
            _scrollView.Reposition(null);

            _scrollView.SetContent<GridItemGoldBankPayeeName>(
                _nameList.Count,
                SetPayeeNameItem,
                false);
        }

        /// <summary>
        /// Called by the scroll view for each index; Idx is stored on the item so the click
        /// handlers can find its name in _nameList.
        /// </summary>
        private void SetPayeeNameItem(GridItemGoldBankPayeeName gridItem, int idx)
        {
            gridItem.Idx = idx;

            NGUITools.AddMissingComponent<UIEventListener>(gridItem.gameObject).onClick = OnNameBtnClick;
            NGUITools.AddMissingComponent<UIEventListener>(gridItem.DeleteBtn).onClick = OnDeleteBtnClick;

            string name = _nameList[idx];
            gridItem.SetName(name);
        }

        private void OnNameBtnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // The click arrives on the item itself, so its own component carries the index.
            GridItemGoldBankPayeeName nameItem = obj.transform.GetComponent<GridItemGoldBankPayeeName>();
            int idx = nameItem.Idx;

            _nameInput.value = _nameList[idx];

            ClosePayeeNameSelectOption();
        }

        private void OnDeleteBtnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // The delete button is a child of the grid item, so the index is read from its parent.
            GridItemGoldBankPayeeName nameItem = obj.transform.parent.GetComponent<GridItemGoldBankPayeeName>();
            int idx = nameItem.Idx;

            // The name leaves the bank's list and the local list alike, and the modified flag is
            // set; the grid is then rebuilt so the remaining items get fresh indices.
            SingletonBase<PlayerData>.Instance.Bank.SetPayeeListModifiedFlag(true);
            SingletonBase<PlayerData>.Instance.Bank.RemovePayeeList(_nameList[idx]);
            _nameList.RemoveAt(idx);

            ShowPayeeNameList();
        }

        private void OnEnterBtnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            ProcessTransferRequest();
        }

        private void OnCreditBtnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            SingletonBase<SceneGlobal>.Instance.PanelCreditHistory.Show(SingletonBase<PlayerData>.Instance.Info.Nickname, SingletonBase<PlayerData>.Instance.Info.PlayerUid, false);
        }

        /// <summary>
        /// Each check below shows its own message box and returns false on failure, so the caller
        /// only has to stop. This one asks GameFunc whether the player holds the amount in the
        /// given currency type.
        /// </summary>
        private bool CheckMoney(int amount)
        {
            uint currencyType = System.Convert.ToUInt32("2");

            if (!GameFunc.IsMoneyEnough(currencyType, (uint)amount))
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.INSUFFIENCT_MONEY, DefString.GetString((int)MessageId.INSUFFIENCT_MONEY));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Transfers under 200,000 gold are refused, which also turns away any negative input that
        /// gets this far.
        /// </summary>
        private bool CheckTransferAmountMin(int amount)
        {
            if (amount < 200000)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFER_AMOUNT_MIN, DefString.GetString((int)MessageId.TRANSFER_AMOUNT_MIN));
                return false;
            }

            return true;
        }

        /// <summary>
        /// A negative quota from the table means unlimited and skips the check. Otherwise the
        /// amount may not exceed the quota minus what was already transferred, clamped at zero;
        /// once the quota is used up, any positive amount fails.
        /// </summary>
        private bool CheckTransferQuota(int amount)
        {
            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;
            int transferQuota = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetTransferQuotaByVipRank(vipRank);

            if (transferQuota < 0)
            {
                return true;
            }

            int transferredAmount = SingletonBase<PlayerData>.Instance.Bank.GetTransferredAmount();
            int availableTransferQuota = Math.Max(0, transferQuota - transferredAmount);

            if (amount > availableTransferQuota)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFERRED_QUOTA_OVER, DefString.GetString((int)MessageId.TRANSFERRED_QUOTA_OVER));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two rules: at least 300,000 gold must remain after the transfer, and the bank's
        /// available gold must cover the amount. For example, 800,000 gold with a 600,000 transfer
        /// leaves 200,000 and is refused.
        /// </summary>
        private bool CheckBalance(int amount)
        {
            double nowGoldValue = SingletonBase<PlayerData>.Instance.Info.Gold;
            double remainingGold = Math.Max(nowGoldValue - amount, 0);

            if (remainingGold < 300000)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.BALANCE_LEFT_REQUIRE, DefString.GetString((int)MessageId.BALANCE_LEFT_REQUIRE));
                return false;
            }

            int availableGoldAmount = SingletonBase<PlayerData>.Instance.Bank.GetAvailableGoldAmount();

            if (availableGoldAmount < amount)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFER_GOLD_NOT_ENOUGH, DefString.GetString((int)MessageId.TRANSFER_GOLD_NOT_ENOUGH));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both names are upper-cased first, so a payee name that differs from the player's
        /// nickname only in letter case still counts as the player.
        /// </summary>
        private bool CheckSelf(string payeeName)
        {
            string nickName = SingletonBase<PlayerData>.Instance.Info.Nickname;

            if (payeeName.ToUpper() == nickName.ToUpper())
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFER_SELF_NOT_ALLOWED, DefString.GetString((int)MessageId.TRANSFER_SELF_NOT_ALLOWED));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run from account state (mobile binding, VIP) to the name, then the form of the
        /// amount, then limits and balances. The first failure shows its message and stops, and
        /// nothing is sent unless every check passes.
        /// </summary>
        private void ProcessTransferRequest()
        {
            bool mobileBind = SingletonBase<PlayerData>.Instance.Bank.IsMobileBind();

            if (mobileBind == false)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.GOLDBANK_BIND_MOBILE_NOT_MEET, DefString.GetString((int)MessageId.GOLDBANK_BIND_MOBILE_NOT_MEET));
                return;
            }

            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;

            if (vipRank <= 0)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.GOLDBANK_NON_VIP_NOT_ALLOW, DefString.GetString((int)MessageId.GOLDBANK_NON_VIP_NOT_ALLOW));
                return;
            }

            string payeeName = _nameInput.value;

            if (GameFunc.CheckName(payeeName) == false)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.INSUFFIENCT_CHARACTER, DefString.GetString((int)MessageId.INSUFFIENCT_CHARACTER));
                return;
            }

            string amountString = _amountInput.value;

            if (String.IsNullOrEmpty(amountString))
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.INPUT_YOUR_AMOUNT, DefString.GetString((int)MessageId.INPUT_YOUR_AMOUNT));
                return;
            }

            int amount = Convert.ToInt32(amountString);

            // Zero gets the same prompt as an empty field; negative values pass here and are
            // stopped by the minimum check.
            if (amount == 0)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.INPUT_YOUR_AMOUNT, DefString.GetString((int)MessageId.INPUT_YOUR_AMOUNT));
                return;
            }

            // The input is in units of 10,000 gold. For example, 25 becomes 250,000. An input
            // that would not fit in an int after scaling is rejected before scaling.
            if (amount > int.MaxValue / 10000 || amount < int.MinValue / 10000)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFER_AMOUNT_MAX_EXCEED, DefString.GetString((int)MessageId.TRANSFER_AMOUNT_MAX_EXCEED));
                return;
            }

            amount = amount * 10000;

            // The upper bound is compared after scaling, so it is measured in gold.
            if (amount > SingletonBase<DefineValue>.Instance.GetTransferAmountMax())
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)MessageId.TRANSFER_AMOUNT_MAX_EXCEED, DefString.GetString((int)MessageId.TRANSFER_AMOUNT_MAX_EXCEED));
                return;
            }


            if (!CheckMoney(amount))
            {
                return;
            }

            if (!CheckTransferAmountMin(amount))
            {
                return;
            }

            if (!CheckTransferQuota(amount))
            {
                return;
            }

            if (!CheckBalance(amount))
            {
                return;
            }

            if (!CheckSelf(payeeName))
            {
                return;
            }

            // The panel keeps the pending payee and amount; ReplyTransfer reads them back after
            // the server answers, so they must be set before the request goes out.
            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.PayeeName = payeeName;
            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.TransferAmount = amount;

            // Only the credit lookup is sent here; ReplyGetCredit opens the confirm popup when it
            // succeeds.
            RpcSender.BankGetCredit(payeeName);
        }

        /// <summary>
        /// Called without a name after a successful transfer, which clears both fields.
        /// </summary>
        private void ResetInputValue(string name = null)
        {
            _nameInput.value = (name == null) ? string.Empty : name;
            _amountInput.value = string.Empty;
        }

        /// <summary>
        /// paramsList[0] holds the result code, and any failure leaves everything unchanged. On
        /// success the payee is saved, the amount counts toward the quota, the form is cleared and
        /// the summary is redrawn.
        /// </summary>
        private void ReplyTransfer(BankEvent e)
        {
            int result = (int)e.paramsList[0];

            if (result != (int)ErrorCode.ERR_SUCCEED)
            {
                return;
            }

            AddPayeeNameToList();
            AddTransferredAmount();

            ResetInputValue();

            InitData();
        }

        /// <summary>
        /// Adds the amount stored on the panel when the request was made, not the current field
        /// value.
        /// </summary>
        private void AddTransferredAmount()
        {
            SingletonBase<PlayerData>.Instance.Bank.AddTransferredAmount(SingletonBase<SceneGlobal>.Instance.PanelGoldBank.TransferAmount);
        }

        /// <summary>
        /// On failure the message comes from PanelGoldBank and is logged under 100000 plus the
        /// code; result 7 logs as 100007. On success, entries 1 to 3 of paramsList carry credit
        /// level, remaining credit and days to expiry, which update the bank's credit before the
        /// confirm popup opens.
        /// </summary>
        private void ReplyGetCredit(BankEvent e)
        {
            int result = (int)e.paramsList[0];

            if (result != (int)ErrorCode.ERR_SUCCEED)
            {
                string message = PanelGoldBank.GetErrorMsg(result);
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(100000 + result, message);
                return;
            }

            int creditLevel = (int)e.paramsList[1];
            int creditRemain = (int)e.paramsList[2];
            int expireDays = (int)e.paramsList[3];

            SingletonBase<PlayerData>.Instance.Bank.Credit.Update(creditLevel, creditRemain, expireDays);

            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.PopupTransferConfirm.Show();
        }

        /// <summary>
        /// Skips an empty stored name; otherwise it adds the name to the bank's list and rebuilds
        /// _nameList from it.
        /// </summary>
        private void AddPayeeNameToList()
        {
            string payeeName = SingletonBase<SceneGlobal>.Instance.PanelGoldBank.PayeeName;

            if (!String.IsNullOrEmpty(payeeName))
            {
                SingletonBase<PlayerData>.Instance.Bank.AddPayeeList(payeeName);
                SetTransferPayeeList();
            }
        }

        /// <summary>
        /// Locks all input under a key that names the direction and releases the same key when the
        /// tween finishes, so every lock has its unlock. NGUI's third argument true adds both
        /// callbacks as one-shot. The object's active state is set at the end, so the view is
        /// hidden after the out-tween.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "GoldBankInfo" + (isForward ? "(in)" : "(out)");

            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback onFinished = () =>
            {
                gameObject.SetActive(isForward);

                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };

            EventDelegate.Add(_uiPlayTween.onFinished, onFinished, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 is played for showing and group 1 for hiding.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
   }
}
