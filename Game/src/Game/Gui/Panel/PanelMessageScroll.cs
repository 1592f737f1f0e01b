/*
 * Shows queued scrolling text messages one at a time, each described by a QueryData with content,
 * optional buttons, an optional auto-close delay and a close callback. Show displays the data at
 * once when nothing is showing and queues it otherwise. Hide plays the leaving tween and, when it
 * ends, runs the close callback and ClosePanel, which clears the current data, deactivates the
 * panel and shows the next queued item. Both buttons route through ClickButton, so any click hides
 * the current message, and input is locked while each tween plays.
 */
namespace Game.Gui.Panel
{
    using Game.Common;
    using Game.Core;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Core.Gui.Panel;
    using Game.Core.Scene;
    using Game.Project.Data;
    using Game.Project.Manager;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PanelMessageScroll : PanelBase
    {
        [SerializeField]
        private UILabel _content;
        [SerializeField]
        private UIButton _middleBtn;
        [SerializeField]
        private UILabel _middleBtnText;
        [SerializeField]
        private UIButton _closeBtn;
        [SerializeField]
        private UIScrollView _messageScrollView;
        private UIPlayTween _playTween;
        /// <summary>
        /// Non-null while a message is showing; ClosePanel clears it, and Show combines it with
        /// IsActive to choose between showing and queueing.
        /// </summary>
        private QueryData _curQueryData;
        /// <summary>
        /// Messages waiting their turn in arrival order; InitPanel creates it, so Awake must run
        /// before the first Show.
        /// </summary>
        private Queue<QueryData> _queryQueue;

        public bool IsDone
        {
            get
            {
                return !base.gameObject.activeInHierarchy;
            }
        }

        protected override void OnPanelAwake()
        {
            this.InitPanel();
        }

        protected override void OnPanelDestroy()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        /// <summary>
        /// Locks all input under "MsgBoxTween(in)" or "MsgBoxTween(out)", unlocks it from a
        /// one-shot onFinished handler, then runs finishCb; group 0 enters and group 1 leaves.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "MsgBoxTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback callback = () => SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            EventDelegate.Add(this._playTween.onFinished, callback, true);

            if (finishCb != null)
            {
                EventDelegate.Add(this._playTween.onFinished, new EventDelegate(finishCb), true);
            }
            this._playTween.tweenGroup = isForward ? 0 : 1;
            this._playTween.Play(true);
        }

        /// <summary>
        /// When a message is active and current, the new one waits in the queue; otherwise it
        /// becomes current, fills the label and button, rewinds the scroll view and plays the
        /// entering tween. A null queryData still shows the panel with the previous label and
        /// button, since SetContent and SetBtn skip on null.
        /// </summary>
        public void Show(QueryData queryData)
        {
            if (this.IsActive && (this._curQueryData != null))
            {
                this._queryQueue.Enqueue(queryData);
            }
            else
            {
                this._curQueryData = queryData;
                if (!this.IsActive)
                {
                    base.SetActive(true);
                }
                this.SetContent();
                this.SetBtn();
                this._messageScrollView.ResetPosition();
                // A non-zero DelayTime schedules Hide through Invoke after that many seconds; for
                // example 3 hides the message three seconds later unless a click or an explicit
                // Hide comes first.
                if ((this._curQueryData != null) && (this._curQueryData.DelayTime != 0))
                {
                    base.Invoke("Hide", this._curQueryData.DelayTime);
                }
                this.PlayTweener(true, null);
            }
        }

        public void Hide()
        {
            if (this.IsActive)
            {
                // Cancels a pending auto-hide so it cannot start a second leaving tween while this
                // one plays.
                base.CancelInvoke("Hide");
                this.PlayTweener(false, delegate
                {
                    if ((this._curQueryData != null) && (this._curQueryData.CloseCb != null))
                    {
                        this._curQueryData.CloseCb();
                    }
                    this.ClosePanel();
                });
            }
        }

        /// <summary>
        /// Only the middle button carries a callback, the first entry of Btns, which is safe to
        /// index because SetBtn shows that button only when Btns has exactly one entry; the close
        /// button runs no callback, and both end in Hide.
        /// </summary>
        private void ClickButton(GameObject go)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            System.Action callback = null;
            if (go == this._middleBtn.gameObject)
            {
                callback = (this._curQueryData == null) ? null : this._curQueryData.Btns[0].Callback;
            }
            if (callback != null)
            {
                callback();
            }
            this.Hide();
        }

        /// <summary>
        /// Adds or fetches the tween component and sets it to play forward, reset on each play and
        /// trigger when the object is activated.
        /// </summary>
        private void InitPanel()
        {
            this._queryQueue = new Queue<QueryData>();
            this._playTween = base.gameObject.GetAddComponent<UIPlayTween>();
            this._playTween.playDirection = AnimationOrTween.Direction.Forward;
            this._playTween.resetOnPlay = true;
            this._playTween.trigger = AnimationOrTween.Trigger.OnActivate;
            this._middleBtn.gameObject.GetAddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ClickButton);
            this._closeBtn.gameObject.GetAddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ClickButton);
        }

        private void SetContent()
        {
            if ((this._content != null) && (this._curQueryData != null))
            {
                this._content.text = this._curQueryData.Content;
            }
        }

        /// <summary>
        /// The middle button appears only when Btns holds exactly one entry; with null, zero, or
        /// two or more entries it is hidden, and its label is set only in the one-entry case.
        /// </summary>
        private void SetBtn()
        {
            if ((this._middleBtn != null) && (this._curQueryData != null))
            {
                if (this._curQueryData.Btns == null)
                {
                    this._middleBtn.gameObject.SetActive(false);
                }
                else
                {
                    List<PopupBtnData> btns = this._curQueryData.Btns;
                    this._middleBtn.gameObject.SetActive(btns.Count == 1);
                    if (btns.Count == 1)
                    {
                        this._middleBtnText.text = btns[0].Content;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the current data before deactivating so the Show call below takes the display
        /// path instead of queueing. Each call pulls at most one item; that item's own close later
        /// pulls the next, so the queue drains one message per Hide.
        /// </summary>
        private void ClosePanel()
        {
            this._curQueryData = null;
            if (base.IsInvoking("Hide"))
            {
                base.CancelInvoke("Hide");
            }
            base.SetActive(false);
            if (this._queryQueue.Count > 0)
            {
                QueryData queryData = this._queryQueue.Dequeue();
                this.Show(queryData);
            }
        }
    }
}
