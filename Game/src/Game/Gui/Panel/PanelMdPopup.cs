/*
 * Shows a modal popup with a character half-body sprite, a text and one button. Show fills these,
 * stores an optional callback, plays the in tween and takes UI and system-UI locks under
 * "MdPopup". Clicking the button calls Hide, which plays the out tween; when it finishes, the
 * stored callback runs and ClosePanel deactivates the panel and releases the locks.
 */
using System;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelMdPopup : PanelBase
    {
        [SerializeField]
        private UIPlayTween _playTween;

        [SerializeField]
        private UILabel _content;

        [SerializeField]
        private UIButton _middleBtn;

        [SerializeField]
        private UILabel _middleBtnText;

        [SerializeField]
        private UISprite _roleSprite;

        /// <summary>
        /// Overwritten by every Show and may be null; invoked once the hide tween ends.
        /// </summary>
        private Action callBack;

        #region SystemMethod
        protected override void OnPanelAwake()
        {
            InitPanel();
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

        }

        protected override void OnPanelDestroy()
        {

        }
        #endregion

        #region Method
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out keys differ so overlapping tweens hold separate locks, each released
            // by its own one-shot finish handler.
            string lockKeyString = "MdPopupTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // 避免使用者又按開啟，因此每次重新註冊tween finish會執板的callback
            EventDelegate.Callback onTweenFinished = delegate ()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            EventDelegate.Add(_playTween.onFinished, onTweenFinished, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
            }

            _playTween.tweenGroup = isForward ? 0 : 1;
            _playTween.Play(true);
        }
        /// <summary>
        /// 顯示
        /// </summary>
        public void Show(int roleId, int clothesId, string btnText, string content, Action cb = null)
        {
            // There is no early return, so a second Show replays the in tween, replaces the text
            // and callback, and takes the locks again.
            if (!this.IsActive)
            {
                SetActive(true);
            }
            _middleBtnText.text = btnText;
            GameFunc.SetMMHalfAtlas(_roleSprite, roleId, clothesId);
            _content.text = content;
            callBack = cb;
            PlayTweener(true);
            SingletonBase<LockManager>.Instance.LockUI("MdPopup");
            SingletonBase<LockManager>.Instance.LockSystemUI("MdPopup");
        }
        public void Hide()
        {
            if (!this.IsActive)
            {
                return;
            }

            // The callback runs before ClosePanel, while the panel is still active and the MdPopup
            // locks are still held.
            PlayTweener(false, () =>
            {
                callBack?.Invoke();
                ClosePanel();
            });
        }
        private void ClickButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            Hide();
        }

        private void InitPanel()
        {
            // The middle button is the popup's only control, and its click always leads to Hide.
            _middleBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
        }

        private void ClosePanel()
        {
            SetActive(false);
            SingletonBase<LockManager>.Instance.UnlockUI("MdPopup");
            SingletonBase<LockManager>.Instance.UnlockSystemUI("MdPopup");
        }
        #endregion
    }
}
