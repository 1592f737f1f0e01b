/*
 * Shows a modal popup with a message and up to three buttons, queuing requests that arrive while
 * one is on screen. Show fills the label and buttons from a QueryData, may schedule an automatic
 * Hide, and plays the opening tween. Hide plays the closing tween, then runs the query's close
 * callback and ClosePanel. A button click chains its callback onto the close callback and hides,
 * so it runs after the closing tween. ClosePanel clears the current query and shows the next
 * queued one, so requests appear one at a time in arrival order.
 */
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelNetworkLoadingPopup : PanelBase
    {
        /// <summary>
        /// True once the panel's object is inactive in the hierarchy, which ClosePanel causes when
        /// no queued query follows.
        /// </summary>
        public bool IsDone
        {
            get { return !gameObject.activeInHierarchy; }
        }

        [SerializeField]
        private UILabel _content;

        [SerializeField]
        private UIButton _rightBtn;
        [SerializeField]
        private UILabel _rightBtnText;

        [SerializeField]
        private UIButton _middleBtn;
        [SerializeField]
        private UILabel _middleBtnText;

        [SerializeField]
        private UIButton _leftBtn;
        [SerializeField]
        private UILabel _leftBtnText;

        private UIPlayTween _playTween;
        /// <summary>
        /// Null between ClosePanel and the next Show; Show checks it to decide whether to queue.
        /// </summary>
        private QueryData _curQueryData;
        private Queue<QueryData> _queryQueue;

        protected override void OnPanelAwake()
        {
            InitPanel();
        }

        protected override void OnPanelStart() { }

        protected override void OnPanelUpdate() { }
        protected override void OnPanelEnable() { }
        protected override void OnPanelDisable() { }
        protected override void OnPanelDestroy() { }

        /// <summary>
        /// Locks all input under a direction-specific key such as "MsgBoxTween(in)" and adds a
        /// one-shot unlock on the tween's finish, so input stays locked while the animation plays;
        /// finishCb is also one-shot.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // 연출중 조작불가.
            string lockKeyString = "MsgBoxTween" + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKeyString);

            EventDelegate.Callback anonymous = delegate ()
            {
                LockManager.Instance.UnlockAll(lockKeyString);
            };

            EventDelegate.Add(_playTween.onFinished, anonymous, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Forward selects tween group 0 and backward selects group 1.
            _playTween.tweenGroup = ((isForward == true) ? 0 : 1);
            _playTween.Play(true);
        }

        // show 동작 방식 가이드 >
        // show 는 현재 진행중인 popup 이 있는지 확인
        // 있다면 queue 에 쌓고 넘어가고 없다면 진행

        // Panel 이 닫히지 않은 상태에서 새로운 Show 요청이 들어오면 queue 에 쌓는다, queue 가 있는 상황에서 ( 닫힘 연출도 void hide 에 포함된다, 즉, 외부에서 누른다고 닫히는게 아님 )
        public void Show(QueryData queryData)
        {
            DebugTracer.Debug(DebugTracer.KEY_DISCONNECT, "show netloading");

            // Queues only when the panel is active and holds a current query; an active panel with
            // no current query is reused directly.
            if (IsActive == true
                && _curQueryData != null)
            {
                _queryQueue.Enqueue(queryData);
                return;
            }

            _curQueryData = queryData;

            if (IsActive == false)
            {
                SetActive(true);
            }

            SetContent();
            SetBtn();

            // A DelayTime of 0 disables auto close; a value of 3, for example, calls Hide 3
            // seconds later through Unity's Invoke.
            if (_curQueryData != null
                && _curQueryData.DelayTime != 0)
            {
                Invoke("Hide", _curQueryData.DelayTime);
            }

            PlayTweener(true);
        }

        public void Hide()
        {
            if (IsActive == false)
            {
                return;
            }

            // Cancelling here stops a pending timed Hide from starting a second closing tween
            // after a manual close.
            CancelInvoke("Hide");
            PlayTweener(false, delegate ()
            {
                if (_curQueryData != null
                    && _curQueryData.CloseCb != null)
                {
                    _curQueryData.CloseCb();
                }

                // ClosePanel runs after CloseCb, so a queued query is shown only after the
                // previous callback has run.
                ClosePanel();
            });
        }

        private void ClickButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            List<PopupBtnData> btnList = _curQueryData.Btns;
            System.Action callback = null;

            // Mirrors SetBtn: a single entry uses the middle button; two map right and left to 0
            // and 1; three map right, middle and left to 0, 1 and 2. A click on an unmapped button
            // leaves callback null.
            if (btnList.Count == 1)
            {
                if (go == _middleBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[0].Callback);
                }
            }
            else if (btnList.Count == 2)
            {
                if (go == _rightBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[0].Callback);
                }

                if (go == _leftBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[1].Callback);
                }
            }
            else if (btnList.Count == 3)
            {
                if (go == _rightBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[0].Callback);
                }

                if (go == _middleBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[1].Callback);
                }

                if (go == _leftBtn.gameObject)
                {
                    callback = (_curQueryData == null ? null : _curQueryData.Btns[2].Callback);
                }
            }

            // Chains the button's callback onto any existing close callback rather than replacing
            // it, so both run once Hide's closing tween finishes.
            if (_curQueryData != null)
            {
                if (_curQueryData.CloseCb != null)
                {
                    _curQueryData.AddCloseCb(callback);
                }
                else
                {
                    _curQueryData.SetCloseCb(callback);
                }
            }

            Hide();
        }

        private void InitPanel()
        {
            _queryQueue = new Queue<QueryData>();
            _playTween = gameObject.GetAddComponent<UIPlayTween>();
            _playTween.playDirection = AnimationOrTween.Direction.Forward;
            _playTween.resetOnPlay = true;
            // With resetOnPlay set, each Play restarts the tween from its start.
            _playTween.trigger = AnimationOrTween.Trigger.OnActivate;

            _rightBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
            _leftBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
            _middleBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
        }

        private void SetContent()
        {
            if (_content == null
                || _curQueryData == null)
            {
                return;
            }

            _content.text = _curQueryData.Content;
        }

        private void SetBtn()
        {
            if (_rightBtn == null
                || _leftBtn == null
                || _middleBtn == null
                || _curQueryData == null)
            {
                return;
            }

            if (_curQueryData.Btns == null)
            {
                _rightBtn.gameObject.SetActive(false);
                _leftBtn.gameObject.SetActive(false);
                _middleBtn.gameObject.SetActive(false);
                return;
            }

            List<PopupBtnData> btnList = _curQueryData.Btns;
            _rightBtn.gameObject.SetActive(btnList.Count > 1);
            _leftBtn.gameObject.SetActive(btnList.Count > 1);
            // Right and left show for two or three entries, middle for one or three; for example,
            // Count 2 shows right and left only, and an empty list hides all three.
            _middleBtn.gameObject.SetActive(btnList.Count == 1 || btnList.Count == 3);

            if (btnList.Count == 1)
            {
                _middleBtnText.text = btnList[0].Content;
            }
            else if (btnList.Count == 2)
            {
                _rightBtnText.text = btnList[0].Content;
                _leftBtnText.text = btnList[1].Content;
            }
            else if (btnList.Count == 3)
            {
                _rightBtnText.text = btnList[0].Content;
                _middleBtnText.text = btnList[1].Content;
                _leftBtnText.text = btnList[2].Content;
            }
        }

        private void ClosePanel()
        {
            _curQueryData = null;

            // Clears a timed Hide still pending so it cannot close the next queued query early.
            if (IsInvoking("Hide") == true)
            {
                CancelInvoke("Hide");
            }

            SetActive(false);

            // Dequeues after SetActive(false), so Show finds the panel inactive and displays the
            // next query instead of re-queuing it.
            if (_queryQueue.Count > 0)
            {
                Show(_queryQueue.Dequeue());
            }
        }
    }
}
