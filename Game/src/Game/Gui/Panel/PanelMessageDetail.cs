/*
 * Shows one message in a popup with one of three layouts: an item icon with amount and a get
 * button, an MM icon with stamp and amount and a get button, or text only with a delete button.
 * Each Show* method stores texts and callbacks in fields, takes UI and system-UI locks under
 * "MessagePopup", activates the panel, starts the entering tween and fills widgets through one of
 * the Set*Info methods. Any button runs ClickButton, which invokes the stored callback and then
 * Hide, releasing those locks and playing the leaving tween that deactivates the panel. During
 * each tween all input is locked under a key for its direction.
 */
namespace Game.Gui.Panel
{
    using Game.Common;
    using Game.Core;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Core.Gui.Panel;
    using Game.Core.Scene;
    using Game.Core.Util;
    using Game.Form.Table;
    using Game.Project.Manager;
    using System;
    using UnityEngine;

    public class PanelMessageDetail : PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;
        [SerializeField]
        private GameObject _withIcon;
        [SerializeField]
        private GameObject _withoutIcon;
        [SerializeField]
        private UILabel _titleLabel;
        [SerializeField]
        private UILabel _timeLabel;
        [SerializeField]
        private UILabel _getContentsLabel;
        [SerializeField]
        private UILabel _deleteContentsLabel;
        [SerializeField]
        private UIButton _btnGet;
        [SerializeField]
        private UILabel _btnGetName;
        [SerializeField]
        private UIButton _btnDelete;
        [SerializeField]
        private UILabel _btnDeleteName;
        [SerializeField]
        private UIButton _btnClose;
        [SerializeField]
        private UISprite _iconSprite;
        [SerializeField]
        private UISprite _iconMM;
        [SerializeField]
        private UISprite _iconStamp;
        [SerializeField]
        private UILabel _itemAmount;
        [SerializeField]
        private UIScrollView _withIconScrollView;
        [SerializeField]
        private UIScrollView _withoutIconScrollView;
        private string _title;
        private string _time;
        private string _content;
        private string _iconName;
        private string _amount;
        /// <summary>
        /// Read only by the MM layout, where SetGetMMInfo converts it with Convert.ToInt32, which
        /// throws OverflowException for values above int.MaxValue.
        /// </summary>
        private uint _caseNo;
        /// <summary>
        /// Holds the get action or the delete action, depending on which Show method stored it;
        /// ClickButton invokes this one field for either button.
        /// </summary>
        private Action _btnCb;
        private Action _closeBtnCb;
        /// <summary>
        /// Toggled by OnPanelAwake (false), OnPanelEnable and OnPanelDisable. Traced from false: an
        /// enable sets it true, so the following disable skips FinishedCallback; the next enable
        /// sets it false, so the disable after that fires FinishedCallback and sets it true again.
        /// </summary>
        private bool _enteringTweenReady;

        /// <summary>
        /// False while the GameObject or any parent is inactive; the leaving tween's finish handler
        /// is what deactivates the panel.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return !base.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// When OnPanelDisable invokes it, it also nulls it, so each assignment runs at most once.
        /// </summary>
        public Action FinishedCallback { get; set; }

        protected override void OnPanelAwake()
        {
            this.InitPanel();
            this._enteringTweenReady = false;
        }

        protected override void OnPanelDestroy()
        {
        }

        protected override void OnPanelDisable()
        {
            if (!this._enteringTweenReady)
            {
                this._enteringTweenReady = true;
                if (this.FinishedCallback != null)
                {
                    this.FinishedCallback();
                    this.FinishedCallback = null;
                }
            }
        }

        protected override void OnPanelEnable()
        {
            if (!this._enteringTweenReady)
            {
                this._enteringTweenReady = true;
                return;
            }
            this._enteringTweenReady = false;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnSetActive(bool bActive)
        {
        }

        /// <summary>
        /// Locks all input under a direction-specific key, "MessageDetailTween(in)" or
        /// "MessageDetailTween(out)", and adds one-shot onFinished handlers (the trailing true)
        /// that unlock it and then run finishCb. Forward hides the shared title panel and plays
        /// tween group 0; backward shows the title again and plays group 1.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "MessageDetailTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            // The lambda captures this call's key, so the unlock always matches the lock taken for
            // the same direction.
            EventDelegate.Callback callback = () => SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            EventDelegate.Add(this._uiPlayTween.onFinished, callback, true);

            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            if (isForward)
            {
                SceneGlobal.Instance.PanelTitle.Hide(true);
            }
            else
            {
                SceneGlobal.Instance.PanelTitle.Show();
            }
            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            // Play(true) runs the chosen group forward; the leaving effect comes from group 1, not
            // from playing group 0 in reverse.
            this._uiPlayTween.Play(true);
        }

        /// <summary>
        /// Called from Show(); sets the global window type to Message before the entering tween,
        /// and, unlike the Show* methods, neither stores content nor activates the panel.
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Message;
            this.PlayTweener(true, null);
        }

        /// <summary>
        /// Deactivation waits for the leaving tween's onFinished, so the panel stays visible while
        /// it animates out.
        /// </summary>
        private void PlayLeavingTweenAndClose()
        {
            this.PlayTweener(false, delegate
            {
                base.SetActive(false);
            });
        }

        /// <summary>
        /// Ignored while the panel is active, so a second message does not replace the first one on
        /// screen. Stores the arguments, takes the "MessagePopup" locks that Hide later releases,
        /// activates the panel, starts the entering tween and fills the icon layout.
        /// </summary>
        public void ShowWithIconMessage(string title, string time, string content, string iconName, string amount, Action getBtnCb, Action closeBtnCb)
        {
            if (!this.IsActive)
            {
                SceneGlobal.Instance.PlaySound("sys_ui");
                SingletonBase<LockManager>.Instance.LockUI("MessagePopup", false);
                SingletonBase<LockManager>.Instance.LockSystemUI("MessagePopup");
                this._title = title;
                // ToString on a string returns the same text; a null time throws
                // NullReferenceException here, after the locks are taken.
                this._time = time.ToString();
                this._content = content;
                this._iconName = iconName;
                this._amount = amount;
                this._btnCb = getBtnCb;
                this._closeBtnCb = closeBtnCb;
                if (!this.IsActive)
                {
                    base.SetActive(true);
                    this.PlayTweener(true, null);
                }
                this.SetGetInfo();
            }
        }

        /// <summary>
        /// Text-only variant: _btnCb now holds the delete action, and the icon name and amount
        /// fields keep whatever an earlier icon message stored, since SetDeleteInfo does not read
        /// them.
        /// </summary>
        public void ShowWithoutIconMessage(string title, string time, string content, Action deletebtnCb, Action closeBtnCb)
        {
            if (!this.IsActive)
            {
                SceneGlobal.Instance.PlaySound("sys_ui");
                SingletonBase<LockManager>.Instance.LockUI("MessagePopup", false);
                SingletonBase<LockManager>.Instance.LockSystemUI("MessagePopup");
                this._title = title;
                this._time = time.ToString();
                this._content = content;
                this._btnCb = deletebtnCb;
                this._closeBtnCb = closeBtnCb;
                if (!this.IsActive)
                {
                    base.SetActive(true);
                    this.PlayTweener(true, null);
                }
                this.SetDeleteInfo();
            }
        }

        /// <summary>
        /// Same flow as ShowWithIconMessage, but takes a case number instead of an icon name;
        /// SetGetMMInfo turns it into the MM icon and shows the stamp.
        /// </summary>
        public void ShowWithMMIconMessage(string title, string time, string content, uint caseNo, string amount, Action getBtnCb, Action closeBtnCb)
        {
            if (!this.IsActive)
            {
                SceneGlobal.Instance.PlaySound("sys_ui");
                SingletonBase<LockManager>.Instance.LockUI("MessagePopup", false);
                SingletonBase<LockManager>.Instance.LockSystemUI("MessagePopup");
                this._title = title;
                this._time = time.ToString();
                this._content = content;
                this._caseNo = caseNo;
                this._amount = amount;
                this._btnCb = getBtnCb;
                this._closeBtnCb = closeBtnCb;
                if (!this.IsActive)
                {
                    base.SetActive(true);
                    this.PlayTweener(true, null);
                }
                this.SetGetMMInfo();
            }
        }

        public void Show()
        {
            if (!this.IsActive)
            {
                this.PlayEnteringTweenAndStart();
            }
        }

        /// <summary>
        /// Releases the MessagePopup locks before the leaving tween starts; input stays blocked by
        /// the tween's own LockAll until the animation finishes.
        /// </summary>
        public void Hide()
        {
            if (this.IsActive)
            {
                SingletonBase<LockManager>.Instance.UnlockUI("MessagePopup", false);
                SingletonBase<LockManager>.Instance.UnlockSystemUI("MessagePopup");
                this.PlayLeavingTweenAndClose();
            }
        }

        /// <summary>
        /// Each button handler logs its own trace point, then shares ClickButton for the callback
        /// and closing.
        /// </summary>
        private void ClickButtonGet(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_DETAIL_GET, null);
            this.ClickButton(go);
        }

        private void ClickButtonClose(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_DETAIL_CLOSE, null);
            this.ClickButton(go);
        }

        private void ClickButtonDelete(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MAIL_DETAIL_DELETE, null);
            this.ClickButton(go);
        }

        /// <summary>
        /// Compares the clicked object with each button: get and delete both run _btnCb, close runs
        /// _closeBtnCb, and every click then hides the panel. The callback runs before Hide, so it
        /// still sees the panel active and the MessagePopup locks held.
        /// </summary>
        private void ClickButton(GameObject go)
        {
            if ((go == this._btnDelete.gameObject) || (go == this._btnGet.gameObject))
            {
                if (this._btnCb != null)
                {
                    this._btnCb();
                }
            }
            else if ((go == this._btnClose.gameObject) && (this._closeBtnCb != null))
            {
                this._closeBtnCb();
            }
            this.Hide();
        }

        /// <summary>
        /// Assigning onClick with = leaves exactly one click handler per button even if InitPanel
        /// ran more than once.
        /// </summary>
        private void InitPanel()
        {
            this._btnDelete.gameObject.GetAddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ClickButtonDelete);
            this._btnGet.gameObject.GetAddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ClickButtonGet);
            this._btnClose.gameObject.GetAddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ClickButtonClose);
        }

        /// <summary>
        /// Switches to the icon layout: shows the item sprite named by _iconName, hides the MM icon
        /// and stamp, sets the get button text from the string table, and resets the scroll view so
        /// a long earlier message does not keep its scroll offset.
        /// </summary>
        private void SetGetInfo()
        {
            this._withIcon.SetActive(true);
            this._withoutIcon.SetActive(false);
            this._titleLabel.text = this._title;
            this._timeLabel.text = this._time;
            this._getContentsLabel.text = this._content;
            this._iconSprite.gameObject.SetActive(true);
            this._iconSprite.spriteName = this._iconName;
            this._iconMM.gameObject.SetActive(false);
            this._iconStamp.gameObject.SetActive(false);
            this._itemAmount.text = this._amount;
            this._btnGetName.text = DefString.GetString(0x130);
            this._withIconScrollView.ResetPosition();
        }

        /// <summary>
        /// Same icon layout, but hides the item sprite and shows the MM icon and stamp;
        /// GameFunc.SetMMIconAtlas picks the MM icon's atlas and sprite from the case number.
        /// </summary>
        private void SetGetMMInfo()
        {
            this._withIcon.SetActive(true);
            this._withoutIcon.SetActive(false);
            this._titleLabel.text = this._title;
            this._timeLabel.text = this._time;
            this._getContentsLabel.text = this._content;
            this._iconSprite.gameObject.SetActive(false);
            this._iconMM.gameObject.SetActive(true);
            this._iconStamp.gameObject.SetActive(true);
            this._itemAmount.text = this._amount;
            this._btnGetName.text = DefString.GetString(0x130);
            GameFunc.SetMMIconAtlas(this._iconMM, Convert.ToInt32(this._caseNo), 0);
            this._withIconScrollView.ResetPosition();
        }

        /// <summary>
        /// Switches to the text-only layout, writing the content into the delete-layout label and
        /// resetting that layout's own scroll view; the icon layout's widgets keep their previous
        /// values.
        /// </summary>
        private void SetDeleteInfo()
        {
            this._withIcon.SetActive(false);
            this._withoutIcon.SetActive(true);
            this._titleLabel.text = this._title;
            this._timeLabel.text = this._time;
            this._deleteContentsLabel.text = this._content;
            this._btnDeleteName.text = DefString.GetString(0x325);
            this._withoutIconScrollView.ResetPosition();
        }
    }
}
