/*
 * Shows the summary of a gold transfer and routes the confirm button either straight to the
 * transfer request or into phone verification. The payee and amount come from the gold bank panel,
 * and the summary also shows the fee and the balances. Show starts the entrance tween and fills
 * the labels in the same frame. Confirm first closes the popup. After the exit tween it sends the
 * transfer RPC when phone identification is effective. Otherwise it requests a verification code,
 * or opens the code entry popup at once if a code is still valid. The code entry popup reopens
 * this one after a successful check.
 */
using com.telveza.mars;
using Game.Common;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Scene;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.RpcImplement;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiGoldBankPopupTransferConfirm : MonoBehaviour
    {
        #region Property
        [SerializeField] private UILabel _itemsLabel;                                           //項目 X 數量 文字                                           
        [SerializeField] private UILabel _transferAmountLabel;                                  //轉帳金額 文字                            
        [SerializeField] private UILabel _feeLabel;                                             //手續費 文字                            
        [SerializeField] private UILabel _originPropertyLabel;                                  //轉帳前帳戶餘額 文字                           
        [SerializeField] private UILabel _remainingPropertyLabel;                               //轉帳後帳戶餘額 文字                        
        [SerializeField] private UIButton _confirmBtn;                                          //確認按鈕
        [SerializeField] private UILabel _confirmLabel;                                         //確認文字
        [SerializeField] private UIButton _closeBtn;                                            //關閉按鈕
        [SerializeField] private UIPlayTween _uiPlayTween;
        [SerializeField] private UISprite _creditIcon;                                         //寶石或鑽石圖示
        #endregion

        #region Class function
        private void Awake()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_confirmBtn.gameObject).onClick = OnConfirmBtnClick;
        }

        public void Show(EventDelegate.Callback finishCb = null)
        {
            SceneGlobal.Instance.PanelGoldBank.ShowPopupMask();
            LockManager.Instance.LockGlobal("GoldBankPopupTransferConfirm");

            PlayTweener(true, finishCb);

            InitData();
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            SceneGlobal.Instance.PanelGoldBank.HidePopupMask();
            LockManager.Instance.UnlockGlobal("GoldBankPopupTransferConfirm");

            PlayTweener(false, finishCb);
        }

        /// <summary>
        /// Only the code-ready callback is handled here; the code entry popup registers its own
        /// callbacks once it opens.
        /// </summary>
        private void AddTelephoneVerifyEventListener()
        {
            TelephoneVerifyPlatform.doEventVerifyCodeReady = OnEventVerifyCodeReady;
        }

        private void RemoveTelephoneVerifyEventListener()
        {
            TelephoneVerifyPlatform.doEventVerifyCodeReady = null;
        }

        private void InitData()
        {
            var payeeName = SceneGlobal.Instance.PanelGoldBank.PayeeName;
            int transferAmount = SceneGlobal.Instance.PanelGoldBank.TransferAmount;

            // When the credit type has a sprite, the icon replaces the amount and creditAmount
            // stays empty. Otherwise the icon is hidden and the credit value is written as text.
            string creditSprite = CreditType.GetSpriteName(PlayerData.Instance.Bank.Credit.Type);
            string creditAmount = string.Empty;
            if (!string.IsNullOrEmpty(creditSprite))
            {
                _creditIcon.enabled = true;
                _creditIcon.spriteName = creditSprite;
            }
            else
            {
                _creditIcon.enabled = false;
                creditAmount = PlayerData.Instance.Bank.Credit.GetCredit().ToString();
            }

            //項目 X 數量
            _itemsLabel.text = string.Format(DefString.GetString(3101), payeeName, creditAmount);
            //金額數字
            _transferAmountLabel.text = transferAmount.ToString("N0");
            //手續費數字
            int vipRank = PlayerData.Instance.Info.VipRank;
            // The fee rate is a whole percentage looked up by VIP rank.
            int feeRate = DesignTableManager.Instance.GetDesignTable<VipDesignTable>().GetFeeRateByVipRank(vipRank);
            // Integer arithmetic truncates: an amount of 1,234 at rate 3 gives 3702 / 100 = 37,
            // shown with group separators by "N0".
            _feeLabel.text = (transferAmount * feeRate / 100).ToString("N0");
            //轉帳前帳戶餘額數量
            double originProperty = PlayerData.Instance.Info.Gold;
            _originPropertyLabel.text = originProperty.ToString("N0");
            //轉帳後帳戶餘額數量
            _remainingPropertyLabel.text = (originProperty - transferAmount).ToString("N0");

            // The button label uses the same check as OnConfirmBtnClick, telling the player
            // whether confirming transfers at once or starts phone verification.
            if (PlayerData.Instance.Bank.IsPhoneIdentifyEffective())
            {
                //轉帳
                _confirmLabel.text = DefString.GetString(3125);
            }
            else
            {
                //手機認證
                _confirmLabel.text = DefString.GetString(3124);
            }
        }
        #endregion

        #region CallBack function
        private void OnCloseBtnClick(GameObject e)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            Hide();
        }

        private void OnConfirmBtnClick(GameObject e)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            // This callback runs after the exit tween, so the next step starts only once this
            // popup is gone.
            EventDelegate.Callback finishCb = () =>
            {
                //判斷是否為額外驗證
                if (PlayerData.Instance.Bank.IsPhoneIdentifyEffective())
                {
                    //額外驗證成功白名單內, 直接轉帳.
                    TitanUtil.Log.Debug("phone identify is effective.");

                    string playerUid = SceneGlobal.Instance.PanelGoldBank.PayeeName;
                    int amountOfTransfer = SceneGlobal.Instance.PanelGoldBank.TransferAmount;
                    RpcSender.BankTransfer(playerUid, amountOfTransfer);
                    return;
                }

                //額外驗證失敗黑名單內, 先驗證手機再轉帳.
                TitanUtil.Log.Debug("phone identify is not effective.");
                // Registered before a code is requested so the platform's ready event reaches
                // OnEventVerifyCodeReady, which clears it again.
                AddTelephoneVerifyEventListener();

                //取得驗證碼有效時間
                int verifyCodeExpiryTime = TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();
                if (verifyCodeExpiryTime <= 0)
                {
                    //驗證碼失效, 重新請求驗證碼
                    TitanUtil.Log.Debug("verify code expiry time is not effective:{0}.", verifyCodeExpiryTime);

                    TelephoneVerifyPlatform.Instance().RequestTelephoneVerifyPass();
                }
                else
                {
                    //驗證碼尚未失效, 直接輸入驗證碼
                    TitanUtil.Log.Debug("verify code expiry time is effective:{0}.", verifyCodeExpiryTime);

                    // While a code is still valid, the ready handler is called directly instead of
                    // requesting a new code.
                    OnEventVerifyCodeReady();
                }
            };

            Hide(finishCb);
        }

        private void OnEventVerifyCodeReady()
        {
            TitanUtil.Log.Debug("get doEventVerifyCodeReady event.");

            // Clearing the static callback stops a later code-ready event from reopening the code
            // entry popup unprompted.
            RemoveTelephoneVerifyEventListener();

            SceneGlobal.Instance.PanelGoldBank.PopupEnterCode.Show();
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out tweens use separate lock keys, so the exit tween's unlock cannot
            // release the entrance tween's lock.
            string lockKey = "GoldBankPopupTransferConfirm" + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKey);

            EventDelegate.Callback tweenFinishCb = () =>
            {
                gameObject.SetActive(isForward);

                LockManager.Instance.UnlockAll(lockKey);
            };

            // Both callbacks are one-shot. The state callback is added first, so the object is
            // deactivated before finishCb opens the next step.
            EventDelegate.Add(_uiPlayTween.onFinished, tweenFinishCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion
    }
}
