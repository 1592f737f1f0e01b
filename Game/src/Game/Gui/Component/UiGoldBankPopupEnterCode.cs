/*
 * Runs the verification-code step of a gold bank transfer. It shows an input popup, counts down
 * the code's remaining validity from TelephoneVerifyPlatform, submits the upper-cased code and
 * reacts to the platform's timeout, success and failure callbacks. Show takes a global lock,
 * registers the callbacks and starts the once-a-second countdown, and Hide reverses all three.
 * Submitting takes a system UI lock that each outcome callback releases. On success the popup
 * closes and the transfer confirm popup opens again; on timeout or expiry it closes with a
 * message; on failure it stays open with the input cleared.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Data;
using Game.Project.Manager;
using Game.RpcImplement;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiGoldBankPopupEnterCode : MonoBehaviour
    {
        #region Property
        [SerializeField] private UILabel _messageLabel;                         //訊息input上方(請輸入認證碼...)
        [SerializeField] private UIInput _codeInput;                            //input框(輸入認證碼)
        [SerializeField] private UILabel _codeInputLabel;                       //input框文字
        [SerializeField] private UIButton _confirmBtn;                          //確認按鈕
        [SerializeField] private UILabel _confirmLabel;                         //確認文字                         
        [SerializeField] private UIButton _cancelBtn;                           //取消按鈕
        [SerializeField] private UILabel _cancelLabel;                          //取消文字
        [SerializeField] private UILabel _countdownLabel;                       //input倒數                  
        [SerializeField] private UIPlayTween _uiPlayTween;
        #endregion

        #region Private property
        /// <summary>
        /// Seconds of code validity left; each tick refreshes it from the platform, and
        /// StopCountdown sets it to zero.
        /// </summary>
        private int _countdown = 0;
        /// <summary>
        /// Must match the StartCountdown method name exactly, because InvokeRepeating, IsInvoking
        /// and CancelInvoke find the method by this string. Renaming one without the other silently
        /// stops the countdown.
        /// </summary>
        private string INVOKE_FUNCTION_NAME = "StartCountdown";
        #endregion

        #region Class function
        private void Awake()
        {
            NGUITools.AddMissingComponent<UIEventListener>(_confirmBtn.gameObject).onClick = OnConfirmBtnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_cancelBtn.gameObject).onClick = OnCancelBtnClick;

            // Runs on every input change, so the confirm button is enabled only while the box
            // holds text.
            EventDelegate.Callback finishCb = () =>
            {
                _confirmBtn.isEnabled = string.IsNullOrEmpty(_codeInput.value) ? false : true;
            };

            EventDelegate.Add(_codeInput.onChange, finishCb);
        }

        public void Show(EventDelegate.Callback finishCb = null)
        {
            SceneGlobal.Instance.PanelGoldBank.ShowPopupMask();
            LockManager.Instance.LockGlobal("GoldBankPopupEnterCode");

            //訊息input上方(請輸入認證碼...)
            _messageLabel.text = DefString.GetString(3126);
            //input框(輸入認證碼)
            _codeInputLabel.text = DefString.GetString(3127);
            //確認按鈕
            _confirmLabel.text = DefString.Confirm;
            //取消按鈕
            _cancelLabel.text = DefString.Cancel;

            // Each Show starts with an empty box and a disabled confirm button; the onChange
            // handler added in Awake enables the button once text is typed.
            _confirmBtn.isEnabled = false;
            _codeInput.value = string.Empty;

            _countdown = 600;
            // The countdown starts only when the platform reports time left. The first tick runs
            // immediately (delay 0) and then once every second.
            if (GetVerifyCodeExpiryTimeCountdown() > 0)
            {
                InvokeRepeating(INVOKE_FUNCTION_NAME, 0f, 1.0f);
            }

            // The platform callbacks are static fields, so assigning them replaces any handler set
            // elsewhere until Hide clears them.
            AddTelephoneVerifyEventListener();

            PlayTweener(true, finishCb);
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            // Stops the repeating tick first so it cannot fire again while the popup is tweening
            // out.
            StopCountdown();

            SceneGlobal.Instance.PanelGoldBank.HidePopupMask();
            LockManager.Instance.UnlockGlobal("GoldBankPopupEnterCode");

            RemoveTelephoneVerifyEventListener();

            PlayTweener(false, finishCb);
        }

        private void AddTelephoneVerifyEventListener()
        {
            com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeTimeout = OnEventVerifyCodeTimeout;
            com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassSucceeded = OnEventRequestPassSucceeded;
            com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassFailed = OnEventRequestPassFailed;
        }

        private void RemoveTelephoneVerifyEventListener()
        {
            com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeTimeout = null;
            com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassSucceeded = null;
            com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassFailed = null;
        }

        private int GetVerifyCodeExpiryTimeCountdown()
        {
            int verifyCodeExpiryTimeCountdown = com.telveza.mars.TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();
            TitanUtil.Log.Debug("GetVerifyCodeExpiryTimeCountdown:{0}.", verifyCodeExpiryTimeCountdown);

            return verifyCodeExpiryTimeCountdown;
        }

        private void StartCountdown()
        {
            _countdown = GetVerifyCodeExpiryTimeCountdown();

            // Once the code's time has run out, the submit lock is released and the popup closes,
            // with the expiry message queued to show after the exit tween.
            if (_countdown <= 0)
            {
                StopCountdown();
                LockManager.Instance.UnlockSystemUI("GoldBankPopupEnterCode");

                EventDelegate.Callback finishCb = () =>
                {
                    string popupMessage = DefString.GetString(3146);
                    SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3146, popupMessage);
                };

                Hide(finishCb);
            }

            //更新倒數顯示
            _countdownLabel.text = GameTime.instance.SecConvertToTimeString(_countdown, 2);
        }

        private void StopCountdown()
        {
            if (IsInvoking(INVOKE_FUNCTION_NAME))
            {
                CancelInvoke(INVOKE_FUNCTION_NAME);
            }

            _countdown = 0;
        }
        #endregion

        #region CallBack function
        private void OnCancelBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            Hide();
        }

        private void OnConfirmBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            // Catches a click with an empty box; only the message text changes and nothing is
            // sent.
            if (string.IsNullOrEmpty(_codeInput.value))
            {
                //訊息input上方(請輸入認證碼...)
                _messageLabel.text = DefString.GetString(3149);
                return;
            }

            // The code is sent upper-cased, and the box is updated so the player sees what was
            // sent; for example, "ab12" is submitted as "AB12".
            _codeInput.value = _codeInput.value.ToUpper();
            // Blocks further UI input until one of the three platform callbacks below answers and
            // unlocks it.
            LockManager.Instance.LockSystemUI("GoldBankPopupEnterCode");
            com.telveza.mars.TelephoneVerifyPlatform.Instance().DoTelephoneVerifyPass(_codeInput.value);
        }

        private void OnEventVerifyCodeTimeout()
        {
            TitanUtil.Log.Debug("get doEventVerifyCodeTimeout event.");
            LockManager.Instance.UnlockSystemUI("GoldBankPopupEnterCode");

            // Hide queues this as its finish callback, so the message appears only after the exit
            // tween finishes.
            EventDelegate.Callback finishCb = () =>
            {
                string popupMessage = DefString.GetString(3150);
                SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3150, popupMessage);
            };

            Hide(finishCb);
        }

        private void OnEventRequestPassSucceeded()
        {
            TitanUtil.Log.Debug("get doEventRequestPassSucceeded event.");
            LockManager.Instance.UnlockSystemUI("GoldBankPopupEnterCode");

            EventDelegate.Callback finishCb = () =>
            {
                // After a successful check the transfer confirm popup reopens. Confirming there
                // goes straight to the transfer whenever IsPhoneIdentifyEffective returns true.
                SceneGlobal.Instance.PanelGoldBank.PopupTransferConfirm.Show();
            };

            Hide(finishCb);
        }

        private void OnEventRequestPassFailed()
        {
            TitanUtil.Log.Debug("get doEventRequestPassFailed event.");
            // Failure keeps the popup open so the player can retry; only the lock, the message and
            // the input box are reset.
            LockManager.Instance.UnlockSystemUI("GoldBankPopupEnterCode");

            //訊息input上方(請輸入認證碼...)
            _messageLabel.text = DefString.GetString(3151);
            _codeInput.value = string.Empty;
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out tweens use separate lock keys, so a Hide started during a Show tween
            // does not release the Show's lock.
            string lockKey = "GoldBankPopupEnterCode" + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKey);

            EventDelegate.Callback tweenFinishCb = () =>
            {
                gameObject.SetActive(isForward);
                LockManager.Instance.UnlockAll(lockKey);
            };

            // Both callbacks are added as one-shot, so each Show or Hide queues its own without
            // piling up. The state callback is added first and runs before finishCb.
            EventDelegate.Add(_uiPlayTween.onFinished, tweenFinishCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Tween group 0 plays the entrance and group 1 the exit; the object is deactivated
            // only when the exit finishes.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion
    }
}
