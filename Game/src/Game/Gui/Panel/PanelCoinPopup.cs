/*
 * Shows coin message boxes one at a time, each described by a QueryData with body text, up to
 * three button labels and callbacks, an optional auto-close delay and a close callback. A request
 * that arrives while another is displayed waits in a queue. Hide plays the leaving tween and runs
 * CloseCb, then ClosePanel deactivates the panel and shows the next queued request. The Set
 * methods fill two gold rows, upper and lower, separately from the queue. FinishedCallback fires
 * when the panel is disabled with nothing left in the queue.
 */
namespace Game.Gui.Panel
{
    public class PanelCoinPopup : Game.Core.Gui.Panel.PanelBase
    {
        [UnityEngine.SerializeField]
        private UIPlayTween _uiPlayTween;
        [UnityEngine.SerializeField]
        private UILabel _content;
        [UnityEngine.SerializeField]
        private UIButton _rightBtn;
        [UnityEngine.SerializeField]
        private UILabel _rightBtnText;
        [UnityEngine.SerializeField]
        private UIButton _middleBtn;
        [UnityEngine.SerializeField]
        private UILabel _middleBtnText;
        [UnityEngine.SerializeField]
        private UIButton _leftBtn;
        [UnityEngine.SerializeField]
        private UILabel _leftBtnText;


        [UnityEngine.SerializeField]
        private UILabel _upGoldTitleText;
        [UnityEngine.SerializeField]
        private UILabel _upGoldValueText;
        [UnityEngine.SerializeField]
        private UISprite _upGoldIcon;

        [UnityEngine.SerializeField]
        private UILabel _downGoldTitleText;
        [UnityEngine.SerializeField]
        private UILabel _downGoldValueText;
        [UnityEngine.SerializeField]
        private UISprite _downGoldIcon;


        /// <summary>
        /// Separate from the serialized _uiPlayTween: InitPanel fetches or adds this one on the
        /// panel's own GameObject and sets it to play forward whenever the panel is activated.
        /// </summary>
        private UIPlayTween _playTween;

        /// <summary>
        /// The request now on screen; null between requests, which is how Show tells a busy panel
        /// from an idle one.
        /// </summary>
        private Game.Project.Data.QueryData _curQueryData;
        private System.Collections.Generic.Queue<Game.Project.Data.QueryData> _queryQueue;

        public bool IsDone
        {
            get
            {
                return !(base.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// One-time hook set by the caller and cleared after it runs.
        /// </summary>
        public System.Action FinishedCallback { get; set; }

        protected override void OnPanelAwake()
        {
            this.InitPanel();
        }
        protected override void OnPanelStart()
        {
        }
        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
        }
        protected override void OnPanelDisable()
        {
            // ClosePanel deactivates the panel before it dequeues, so the count is still above
            // zero while a request is waiting. Example: with two requests, closing the first
            // disables the panel with count 1, so the callback is skipped and the second request
            // is shown; closing the second disables it with count 0, so the callback fires.
            if (this.FinishedCallback != null && this._queryQueue.Count == 0)
            {
                this.FinishedCallback();
                this.FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }

        #region 動畫相關

        public void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Entering and leaving tweens use different lock keys, so the lock from each tween is
            // released on its own.
            string lockKeyString = "CoinPopupTween" + (isForward ? "(in)" : "(out)");

            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback unlockAllCb = () =>
                {
                    Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockAll(lockKeyString);
                };
            // Both handlers are one-shot; the unlock is registered first, so it runs before
            // finishCb.
            EventDelegate.Add(this._uiPlayTween.onFinished, unlockAllCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            this._uiPlayTween.Play(true);
        }

        #endregion

        #region Set相關

        /// <summary>
        /// 直接設到ui no tween
        /// </summary>
        public void SetNowGold(double iValue)
        {
            // Titles the upper row as the current amount, fills it with the player's formatted
            // money from PlayerData, and makes the row visible.
            this._upGoldTitleText.text = Game.Common.DefString.GetString((int)StringMapType.CommonNow);
            this._upGoldValueText.text = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Info.GetMoneyString();
            this.ShowUpGold();
        }

        public void SetUseGold(double iValue)
        {
            this._downGoldTitleText.text = Game.Common.DefString.GetString((int)StringMapType.CommonUse);
            this._downGoldValueText.text = iValue.ToString();
            this.ShowDownGold();
        }

        /// <summary>
        /// Shows only the lower row, with the "without" title and the given value, and hides the
        /// upper row; SetWithoutDownGold does the same with the rows swapped.
        /// </summary>
        public void SetWithoutUpGold(float iValue)
        {
            this._downGoldTitleText.text = Game.Common.DefString.GetString((int)StringMapType.CommonWithout);
            this._downGoldValueText.text = iValue.ToString();
            this.ShowDownGold();

            this.HideUpGold();
        }

        public void SetWithoutDownGold(float iValue)
        {
            this._upGoldTitleText.text = Game.Common.DefString.GetString((int)StringMapType.CommonWithout);
            this._upGoldValueText.text = iValue.ToString();
            this.ShowUpGold();

            this.HideDownGold();
        }

        #endregion

        public void Show(Game.Project.Data.QueryData queryData)
        {
            // Both locks use the CoinMessageBox key, which Hide releases.
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockSystemUI("CoinMessageBox");
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockUI("CoinMessageBox", false);
            // While another request is on screen the new one waits; ClosePanel shows it after the
            // current one closes.
            if (this.IsActive && this._curQueryData != null)
            {
                this._queryQueue.Enqueue(queryData);
                return;
            }

            this._curQueryData = queryData;
            // Sets the activation tween back to the entering group before SetActive triggers it.
            this._playTween.tweenGroup = 0;
            if (!IsActive)
            {
                this.SetActive(true);
            }
            this.SetContent();
            this.SetBtn();

            // A DelayTime of 0 means the box never closes by itself. Otherwise
            // MonoBehaviour.Invoke calls Hide, found by name, after that many seconds. Example: a
            // DelayTime of 3 hides the box three seconds after it appears, unless a button closes
            // it first.
            if (this._curQueryData != null && this._curQueryData.DelayTime != 0)
            {
                this.Invoke("Hide", this._curQueryData.DelayTime);
            }
            this.PlayTweener(true);
        }

        public void Hide()
        {
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockSystemUI("CoinMessageBox");
            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockUI("CoinMessageBox", false);
            if (!this.IsActive)
            {
                return;
            }
            // Stops a pending auto-close, so it cannot fire later against the next request.
            this.CancelInvoke("Hide");
            // CloseCb runs after the leaving tween, and then ClosePanel moves on through the
            // queue.
            this.PlayTweener(false, new EventDelegate.Callback(() =>
            {
                if(_curQueryData != null && _curQueryData.CloseCb != null)
                {
                    _curQueryData.CloseCb();
                }
                this.ClosePanel();
            }));
        }
        #region 按鈕觸發相關

        private void ClickButton(UnityEngine.GameObject go)
        {
            Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

            System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btns = this._curQueryData.Btns;
            Game.Core.Util.TracePointer tracePointer = Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance;
            System.Action btnCb = null;
            // Buttons map to callbacks in the same way SetBtn lays them out. With one button,
            // middle is Btns[0]. With two, right is Btns[0] and left is Btns[1]. With three,
            // right, middle and left are indices 0, 1 and 2.
            if (btns.Count == 1)
            {
                if (go == this._middleBtn.gameObject)
                {
                    btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[0].Callback;
                 }
            }
            else if (btns.Count == 2)
            {
                if (go == this._rightBtn.gameObject)
                {
                    // Only the side buttons record trace points; the middle button does not.
                    tracePointer.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_COIN_POPUP_RIGHT_BTN, null);
                   btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[0].Callback;
                }
                if (go == this._leftBtn.gameObject)
                {
                    tracePointer.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_COIN_POPUP_LEFT_BTN, null);
                   btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[1].Callback;
                }
            }
            else if (btns.Count == 3)
            {
                if (go == this._rightBtn.gameObject)
                {
                    tracePointer.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_COIN_POPUP_RIGHT_BTN, null);
                  btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[0].Callback;
                }
                if (go == this._middleBtn.gameObject)
                {
                    btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[1].Callback;
                }
                if (go == this._leftBtn.gameObject)
                {
                    tracePointer.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_COIN_POPUP_LEFT_BTN, null);
                 btnCb = this._curQueryData == null ? null : this._curQueryData.Btns[2].Callback;
                }
            }

            // The callback runs before Hide while _curQueryData is still set, so a callback that
            // calls Show has its request queued behind this one.
            if (btnCb != null)
            {
                btnCb();
            }

            this.Hide();
        }

        #endregion

        private void InitPanel()
        {
            // Created on awake because OnPanelDisable and Show both read the queue.
            this._queryQueue = new System.Collections.Generic.Queue<Game.Project.Data.QueryData>();
            
                this._playTween = Game.Core.Extension.GameObjectExtension.GetAddComponent<UIPlayTween>(base.gameObject);
            this._playTween.playDirection = AnimationOrTween.Direction.Forward;
            // With the OnActivate trigger and resetOnPlay, the tween restarts from the beginning
            // every time the panel is activated.
            this._playTween.resetOnPlay = true;
            this._playTween.trigger = AnimationOrTween.Trigger.OnActivate;

            // All three buttons share ClickButton, which tells them apart by the GameObject it
            // receives.
            Game.Core.Extension.GameObjectExtension.GetAddComponent<UIEventListener>(this._rightBtn.gameObject).onClick = ClickButton;
            Game.Core.Extension.GameObjectExtension.GetAddComponent<UIEventListener>(this._leftBtn.gameObject).onClick = ClickButton;
            Game.Core.Extension.GameObjectExtension.GetAddComponent<UIEventListener>(this._middleBtn.gameObject).onClick = ClickButton;
        }

        private void SetContent()
        {
            if (this._content == null || this._curQueryData == null)
            {
                return;
            }
            this._content.text = this._curQueryData.Content;
        }

        private void SetBtn()
        {
            // If any button or the current request is missing, nothing changes and the buttons
            // keep their earlier states.
            if (this._rightBtn == null || this._leftBtn == null || this._middleBtn == null || this._curQueryData == null)
            {
                return;
            }

            if (this._curQueryData.Btns == null)
            {
                this._rightBtn.gameObject.SetActive(false);
                this._leftBtn.gameObject.SetActive(false);
                this._middleBtn.gameObject.SetActive(false);
                return;
            }

            System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btns = this._curQueryData.Btns;
            // Visibility by count: 0 hides all three buttons; 1 shows only the middle one; 2 shows
            // right and left; 3 shows all three. A count above 3 shows right and left but does not
            // update their text.
            this._rightBtn.gameObject.SetActive(btns.Count > 1);
            this._leftBtn.gameObject.SetActive(btns.Count > 1);
            this._middleBtn.gameObject.SetActive(btns.Count == 1 || btns.Count == 3);
            if (btns.Count == 1)
            {
                this._middleBtnText.text = btns[0].Content;
            }
            else if (btns.Count == 2)
            {
                this._rightBtnText.text = btns[0].Content;
                this._leftBtnText.text = btns[1].Content;
            }
            else if (btns.Count == 3)
            {
                this._rightBtnText.text = btns[0].Content;
                this._middleBtnText.text = btns[1].Content;
                this._leftBtnText.text = btns[2].Content;
            }
        }

        private void ClosePanel()
        {
            // Cleared first, so the Show call for the next dequeued request does not see a busy
            // panel and queue that request again.
            this._curQueryData = null;
            if (this.IsInvoking("Hide"))
            {
                this.CancelInvoke("Hide");
            }
            // Deactivating the panel triggers OnPanelDisable, which fires FinishedCallback only if
            // the queue is empty at that moment.
            this.SetActive(false);

            if (this._queryQueue.Count > 0)
            {
                // Calling Show again reactivates the panel and plays the entering tween for the
                // next request.
                this.Show(this._queryQueue.Dequeue());
            }
        }

        /// <summary>
        /// Each gold row's icon, title and value are always shown or hidden together.
        /// </summary>
        private void ShowUpGold()
        {
            this._upGoldIcon.gameObject.SetActive(true);
            this._upGoldTitleText.gameObject.SetActive(true);
            this._upGoldValueText.gameObject.SetActive(true);
        }

        private void ShowDownGold()
        {
            this._downGoldIcon.gameObject.SetActive(true);
            this._downGoldTitleText.gameObject.SetActive(true);
            this._downGoldValueText.gameObject.SetActive(true);
        }

        private void HideUpGold()
        {
            this._upGoldIcon.gameObject.SetActive(false);
            this._upGoldTitleText.gameObject.SetActive(false);
            this._upGoldValueText.gameObject.SetActive(false);
        }

        private void HideDownGold()
        {
            this._downGoldIcon.gameObject.SetActive(false);
            this._downGoldTitleText.gameObject.SetActive(false);
            this._downGoldValueText.gameObject.SetActive(false);
        }
    }

}
