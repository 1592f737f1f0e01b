/*
 * Shows a popup asking the player to rate or follow the game, with the icon, button text and link
 * chosen from the player's current evaluation type. Show activates the panel, plays the in tween
 * and locks the UI under the "EvaluationPopup" key. Hide plays the out tween and then ClosePanel,
 * which deactivates the panel and releases that lock. If the lobby panel exists, ClosePanel also
 * dispatches event 1 to the lobby popup manager. The rate button sends a reward request, opens the
 * link and closes the current sub-scene, while the close button sends a reward state update and
 * closes the sub-scene. _nowType and url are filled only when Show runs, so before that url is
 * null.
 */
using UnityEngine;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Manager;
using static Game.Project.Player.Evaluation;
using Game.RpcImplement;

namespace Game.Gui.Panel
{
    public class PanelEvaluation : Core.Gui.Panel.PanelBase
    {
        [SerializeField]
        UIPlayTween _uiPlayTween;
        [SerializeField]
        UIButton _closeBtn;
        [SerializeField]
        UIButton _evaluationBtn;
        [SerializeField]
        UILabel _evaluationBtnText;
        [SerializeField]
        UISprite _iconSprite;
        [SerializeField]
        UISprite _roleSprite;

        /// <summary>
        /// Set with url on each Show, then cast to uint and sent with the reward request when the
        /// rate button is clicked.
        /// </summary>
        private EvaluationType _nowType;
        private string url;

        /// <summary>
        /// AddMissingComponent reuses any listener already on the button, and assigning onClick
        /// replaces an earlier handler rather than adding a second one.
        /// </summary>
        protected override void OnPanelAwake()
        {
            InitPanel();
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        private void InitPanel()
        {
            NGUITools.AddMissingComponent<UIEventListener>(_evaluationBtn.gameObject).onClick = BtnOnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_closeBtn.gameObject).onClick = CloseBtnOnClick;
        }

        /// <summary>
        /// The in and out tweens lock under different keys, so each finish releases only the lock
        /// its own tween took. Tween group 0 is the show animation and group 1 the hide animation.
        /// Both callbacks are added as one-shot, so they fire on the next finish only and do not
        /// pile up over repeated shows.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Name of lock key
            var lockKeyString = "EvaluationTween" + (isForward ? "(in)" : "(out)");

            // Lock screen before playing tweener
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // Unlock screen when tweener finished
            EventDelegate.Callback unlockScreen = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            EventDelegate.Add(_uiPlayTween.onFinished, unlockScreen, true);

            // Add additional callback
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Play tweener
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        public void Show()
        {
            // A second Show while the panel is visible returns here, so the sound, tween and UI
            // lock are not repeated.
            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }

            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            SetEvaluation();
            PlayTweener(true);
            // This UI lock is released only in ClosePanel, after the out tween started by Hide has
            // finished.
            SingletonBase<LockManager>.Instance.LockUI("EvaluationPopup", false);
        }

        public void Hide()
        {
            // Calling Hide on a hidden panel returns here, so the out tween and ClosePanel do not
            // run a second time.
            if (!IsActive)
            {
                return;
            }
            PlayTweener(false, ClosePanel);
        }

        private void ClosePanel()
        {
            SetActive(false);
            // The played-today flag on the player's evaluation data is cleared every time the
            // popup closes through Hide.
            SingletonBase<PlayerData>.Instance.Evaluation.IsPlayedToday = false;
            SingletonBase<LockManager>.Instance.UnlockUI("EvaluationPopup", false);
            if (SingletonBase<Core.Gui.Panel.PanelManager>.Instance.PanelIsExist("panel_lobby"))
            {
                SingletonBase<PlayerData>.Instance.MjLobbyPopupManager.Event.Dispatch(1);
            }
        }

        private void SetEvaluation()
        {
            GameFunc.SetMMHalfAtlas(_roleSprite, SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
            SetEvaluationIconAndLink();
        }

        private void SetEvaluationIconAndLink()
        {
            var evaluationType = SingletonBase<PlayerData>.Instance.Evaluation.NowEvaluationType();
            _nowType = evaluationType;
            // A type outside these three cases keeps the icon, text and url from the previous
            // Show.
            switch(evaluationType)
            {
                case EvaluationType.ANDROID:
                    ShowGooglePlayIcon();
                    // Android and iOS share string 940 for the button label, while Facebook uses
                    // 941.
                    _evaluationBtnText.text = DefString.GetString(940);
                    url = "https://play.google.com/store/apps/details?id=com.telveza.slotsmjm&hl=zh-TW";
                    break;
                case EvaluationType.IOS:
                    ShowAppStoreIcon();
                    _evaluationBtnText.text = DefString.GetString(940);
                    url = "https://itunes.apple.com/tw/app/quan-min-sai-ma3d/id1103074648?mt=8";
                    break;
                case EvaluationType.FACEBOOK:
                    ShowFacebookIcon();
                    _evaluationBtnText.text = DefString.GetString(941);     
                    url = "https://www.facebook.com/zenrotor.game/?fref=ts";
                    break;
            }
        }

        private void ShowGooglePlayIcon()
        {
            _iconSprite.spriteName = "info_Google-Play";
        }

        private void ShowAppStoreIcon()
        {
            _iconSprite.spriteName = "info_App-Store";
        }

        private void ShowFacebookIcon()
        {
            _iconSprite.spriteName = "info_FB";
        }

        private void OpenUrl()
        {
            Application.OpenURL(url);
        }

        private void BtnOnClick(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_EVALUATION_OK_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The reward request goes out before the link opens. The panel then leaves through
            // CloseCurSubScene rather than Hide.
            RpcSender.GetEvaluationReward((uint)_nowType);
            OpenUrl();
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        private void CloseBtnOnClick(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_EVALUATION_CLOSE_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            RpcSender.UpdateEvaluationRewardState();
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }
    }
}
