/*
 * Shows a popup of the player's newly gained titles, with a close button and a use button. Show
 * sets the today-shown flag, sends the TodayShow state through the title info's RPC call, fills a
 * scroll view with one sprite per new title and plays the in tween. Hide resets IsInQueue and
 * releases the popup locks. Once the out tween ends, it dispatches a popup-closed event and then
 * deactivates the panel. The use button also dispatches the title menu event, and each tween holds
 * a direction-keyed global input lock until it finishes.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;

namespace Game.Gui.Panel
{
    public class PanelGetTitle : PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UjScrollView _scrollView;

        [SerializeField]
        private UIButton _useBtn;

        #region Properties

        /// <summary>
        /// True once the panel object or any parent is inactive in the hierarchy.
        /// </summary>
        public bool IsDone { get { return !this.gameObject.activeInHierarchy; } }
        /// <summary>
        /// Invoked and then cleared in OnPanelDisable, so it fires at most once per assignment.
        /// </summary>
        public System.Action FinishedCallback { get; set; }

        #endregion

        #region LifeCycle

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
            if (this.FinishedCallback != null)
            {
                this.FinishedCallback();
                this.FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }

        #endregion

        #region UITweener

        /// <summary>
        /// The lock key differs for in and out, so the two directions hold separate locks; each
        /// onFinished delegate is one-shot. Group 0 shows and group 1 hides.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            var lockKeyString = "TitleBarTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            var onFinishedCb = new EventDelegate.Callback(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            });

            EventDelegate.Add(this._uiPlayTween.onFinished, onFinishedCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            this._uiPlayTween.Play(true);
        }

        #endregion

        /// <summary>
        /// The today flag and the RPC are sent only when the panel was not already active, since a
        /// repeat Show returns right after requesting the locks.
        /// </summary>
        public void Show()
        {
            SingletonBase<LockManager>.Instance.LockSystemUI("GetTitlePopup");
            SingletonBase<LockManager>.Instance.LockUI("GetTitlePopup");

            if (this.IsActive)
            {
                return;
            }

            if (!this.IsActive)
            {
                this.SetActive(true);
            }

            SingletonBase<PlayerData>.Instance.TitleInfo.IsShowToday = 1;
            SingletonBase<PlayerData>.Instance.TitleInfo.SendUpdateTitleStateRpc((uint)UpdateTitleState.TodayShow);

            this.ShowNowTitle();

            this.PlayTweener(true);
        }

        public void Hide()
        {
            //清除排队
            ZENROTOR.PlayerData.TitleInfo.IsInQueue = false;

            SingletonBase<LockManager>.Instance.UnlockSystemUI("GetTitlePopup");
            SingletonBase<LockManager>.Instance.UnlockUI("GetTitlePopup");

            if (!this.IsActive)
            {
                return;
            }

            // PopupClosed is dispatched only after the out tween ends, just before deactivation.
            this.PlayTweener(false, () =>
            {
                SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(Game.Project.Player.PlatformLobbyPopupEventType.PopupClosed);
                this.SetActive(false);
            });
        }

        private void InitPanel()
        {
            // += adds handlers, so InitPanel must run once per panel, or one click would call Hide
            // several times.
            this._closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick += this.ClickCloseButton;
            this._useBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick += this.ClickUseButton;
        }

        private void ClickCloseButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            this.Hide();
        }

        /// <summary>
        /// Hide only starts the out tween, so the title menu event is dispatched at once without
        /// waiting for it; this button plays no click sound.
        /// </summary>
        private void ClickUseButton(GameObject go)
        {
            this.Hide();

            SingletonBase<PlayerData>.Instance.Info.Event.Dispatch(Game.Project.Player.InfoEventType.TitleMenu);
        }

        /// <summary>
        /// Repositions the scroll view, then requests one UISprite per new title; SetContent hands
        /// each sprite with its index to SetTitleItem.
        /// </summary>
        private void ShowNowTitle()
        {
            this._scrollView.Reposition(null);

            this._scrollView.SetContent<UISprite>(SingletonBase<PlayerData>.Instance.TitleInfo.PlayerNewTitles.Count, (obj, idx) =>
            {
                SetTitleItem(obj, idx);
            });
        }

        /// <summary>
        /// idx indexes PlayerNewTitles, so it must be below that list's count; the title ID found
        /// there picks the icon for the sprite.
        /// </summary>
        private void SetTitleItem(UISprite sprite, int idx)
        {
            int titleID = SingletonBase<PlayerData>.Instance.TitleInfo.PlayerNewTitles[idx];
            SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon(titleID, sprite);
        }
    }
}
