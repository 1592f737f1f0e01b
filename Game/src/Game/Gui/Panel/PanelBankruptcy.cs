/*
 * Shows a bankruptcy popup whose message and gold reward depend on whether the player has a bound
 * phone identity, and animates it in and out with one UIPlayTween. Show activates the panel, plays
 * the entering tween group and takes a UI lock under "BankruptcyPopup". Hide plays the leaving
 * group, and only when that finishes does it release the lock, announce PopupClosed to the lobby
 * popup manager and deactivate the panel. The close button does not call Hide; it logs a trace
 * point and asks the current scene to close its sub-scene.
 */
namespace Game.Gui.Panel
{
    public class PanelBankruptcy : Game.Core.Gui.Panel.PanelBase
    {
        [UnityEngine.SerializeField]
        private UILabel _goldLabel;
        [UnityEngine.SerializeField]
        private UILabel _textLabel;
        [UnityEngine.SerializeField]
        private UIButton _closeBtn;
        [UnityEngine.SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// True whenever the panel's GameObject is inactive in the hierarchy, which covers both
        /// before Show and after Hide's tween has completed.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return !(base.gameObject.activeInHierarchy);
            }
        }

        protected override void OnPanelAwake()
        {
            // Wired once on awake. AddMissingComponent reuses an existing listener, and assigning
            // onClick replaces any earlier handler instead of adding a second one.
            NGUITools.AddMissingComponent<UJUIEventListener>(this._closeBtn.gameObject).onClick = new UJUIEventListener.VoidDelegate(this.ClickButton);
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
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The (in)/(out) suffix gives the entering and leaving tweens separate lock keys, so
            // the end of one tween cannot release the other's lock.
            string lockKeyString = "BankruptcyPopupTween" + (isForward ? "(in)" : "(out)");

            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback unlockAllCb = () =>
                {
                    Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockAll(lockKeyString);
                };
            // Both handlers are one-shot, so they are removed after this play finishes; the unlock
            // is registered first, so it runs before finishCb.
            EventDelegate.Add(this._uiPlayTween.onFinished, unlockAllCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Group 0 holds the entering tweens and group 1 the leaving ones.
            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            this._uiPlayTween.Play(true);
        }

        public void Show()
        {
            // Repeated Show calls while the panel is open do nothing, so the tween and the UI lock
            // run once per opening.
            if (this.IsActive)
            {
                return;
            }
            if (!this.IsActive)
            {
                this.SetActive(true);
            }
            this.PlayTweener(true);

            Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockUI("BankruptcyPopup", false);


            string contentString;
            int awardAsset;
            // A player with a bound phone gets string 606 and the with-mobile reward; any other
            // player gets string 605 and the no-mobile reward.
            if (Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Info.TelephoneIdentifyIsBind)
            {
                contentString = Game.Common.DefString.GetString(606);
                awardAsset = Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetBankruptcyProtectHasMobileReward();
            }
            else
            {
                contentString = Game.Common.DefString.GetString(605);
                awardAsset = Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetBankruptcyProtectNoMobileReward();
            }
            this._goldLabel.text = awardAsset.ToString();
            this._textLabel.text = contentString;
        }

        public void Hide()
        {
            if (!this.IsActive)
            {
                return;
            }
            // The UI lock taken in Show is released only when the leaving tween ends, so input
            // stays blocked during the animation.
            this.PlayTweener(false, new EventDelegate.Callback(() =>
                {
                    Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockUI("BankruptcyPopup", false);
                    Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(Game.Project.Player.PlatformLobbyPopupEventType.PopupClosed);

                    this.SetActive(false);
                }));
        }

        private void ClosePanel()
        {
            Game.Core.Common.SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        #region 按鈕觸發相關

        private void ClickButton(UnityEngine.GameObject go)
        {
            Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_BANKRUPTCY_CLOSE_BTN, null);
            this.ClosePanel();
        }

        #endregion
    }
}
