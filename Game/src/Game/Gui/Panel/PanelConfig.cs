/*
 * Runs the settings screen. It shows the account settings widget and password, wires the question
 * and game-description buttons, and hooks the shared title bar so that its left button leaves the
 * screen. Entering and leaving both go through PlayTweener on one UIPlayTween, which holds a
 * global lock until each tween finishes. A flag skips the entering tween on the first enable after
 * awake and plays it on every later enable. Leaving returns from the photo scene to the last main
 * scene, or otherwise closes the current sub-scene.
 */
namespace Game.Gui.Panel
{
    using UnityEngine;
    using Game.Core.Common;
    using Game.Core.Gui.Panel;
    using Game.Core.Scene;
    using Game.Project;
    using Game.Project.Manager;

    public class PanelConfig : PanelBase
    {

        #region MonoBehaviour回呼

        [SerializeField]
        private UIButton _questionBtn;
        [SerializeField]
        private UIButton _descriptionBtn;

        [SerializeField]
        private UILabel _passwordLabel;
        [SerializeField]
        private Game.Gui.Component.uiConfigSetting _uiConfigSetting;


        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// Read by the enable and disable hooks. Awake leaves it false. The first enable sets it to
        /// true and returns; the disable that follows sees true and leaves it. The next enable sees
        /// true, clears it and plays the entering tween, and the disable after that sets it back to
        /// true. So every enable except the first plays the entering tween.
        /// </summary>
        private bool _enteringTweenReady;
        protected override void OnPanelAwake()
        {
            this.InitPanel();

            this._enteringTweenReady = false;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            if (!this._enteringTweenReady)
            {
                this._enteringTweenReady = true;
                return;
            }
            this._enteringTweenReady = false;

            this.PlayEnteringTweenAndStart();
        }

        protected override void OnPanelDisable()
        {
            if (this._enteringTweenReady)
            {
                return;
            }
            this._enteringTweenReady = true;
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        #endregion

        #region 動畫相關

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "ConfigTween" + (isForward ? "(in)" : "(out)");

            // The lock is released by a one-shot onFinished handler registered before finishCb, so
            // it is cleared before the leaving callback switches scenes.
            LockManager.Instance.LockAll(lockKeyString);
            EventDelegate.Callback unlockAllCb = () =>
                {
                    LockManager.Instance.UnlockAll(lockKeyString);
                };
            EventDelegate.Add(this._uiPlayTween.onFinished, unlockAllCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            this._uiPlayTween.Play(true);
        }

        private void PlayEnteringTweenAndStart()
        {
            this.SetActive(true);

            this.ShowSetting();
            // The title bar callbacks are set again on every entry, replacing whatever handlers
            // the shared title bar held before.
            this.SetTitleLink();


            this.PlayTweener(true);
        }

        private void PlayLeavingTweenAndSwitchToLobby()
        {
            this.PlayTweener(false, new EventDelegate.Callback(() =>
            {
                // When the settings screen is opened from the photo scene, leaving goes back to
                // the last main scene; everywhere else it just closes the sub-scene.
                if (SceneManager.Instance.CurScene.SceneName == "photo")
                {
                    SceneManager.Instance.CurScene.SwitchToLastMainScene(true);
                }
                else
                {
                    SceneManager.Instance.CurScene.CloseCurSubScene();
                }
            }));
        }

        #endregion

        #region Init相關

        private void InitPanel()
        {
            // Assigning onClick replaces any earlier handler on a reused listener rather than
            // adding a second one.
            NGUITools.AddMissingComponent<UJUIEventListener>(this._questionBtn.gameObject).onClick = this.QuestionBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(this._descriptionBtn.gameObject).onClick = this.GameDescriptionOnClick;
            bool check = false;
            if (GameRuntime.ContainServerEnable(ServerEnableKey.OPEN_WEB) 
                && !GameRuntime.GetServerEnable(ServerEnableKey.OPEN_WEB))
            {
                check = false;
            }
            if (!check)
            {
                this._descriptionBtn.gameObject.SetActive(false);
            }
        }

        #endregion

        #region Show相關

        private void ShowSetting()
        {
            this._uiConfigSetting.gameObject.SetActive(true);
            // The label is refilled from the account's Pwd each time the screen is shown, so it
            // follows the current account.
            this._passwordLabel.text = SingletonBase<PlayerData>.Instance.Account.Pwd;
        }

        private void ShowQuestion()
        {
            // Hands the question button over to BillingManager's report view.
            SingletonBase<BillingManager>.Instance.OpenReport();
        }

        private void ShowGameDescription()
        {
            string url = "http://games.example/loader/game.php";
            // Opens the address in the shared web view popup held by SceneGlobal.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.WebView.Show(url);
        }

        #endregion

        #region 按鈕觸發相關

        private void QuestionBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            this.ShowQuestion();
        }

        private void GameDescriptionOnClick(GameObject go)
        {
           SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
           this.ShowGameDescription();
        }
        #endregion

        #region 設定標題相關

        private void SetTitleLink()
        {
            SceneGlobal.Instance.PanelTitle.leftBtnCb = this.TitleLeftBtnAction;
            SceneGlobal.Instance.PanelTitle.rightBtnCb = this.TitleRightBtnAction;
        }

        private void TitleLeftBtnAction()
        {
            // The title bar's left button is the only way this panel starts its leaving tween.
            this.PlayLeavingTweenAndSwitchToLobby();
        }

        private void TitleRightBtnAction()
        {
            //暫無右按鈕功能
        }

        #endregion
    }
}
