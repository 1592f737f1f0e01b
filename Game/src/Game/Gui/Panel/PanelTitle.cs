/*
 * Title bar panel showing the player's gold and bonus, a scrolling marquee, and menu and back
 * buttons. It refreshes the amounts from player data events only while it is enabled, subscribing
 * on enable and unsubscribing on disable. The back and menu buttons run leftBtnCb, which the
 * active panel installs (PanelTableList does so on entry). Show and Hide play in and out tweens
 * that lock input. MoveToUILayer and MoveToSystemLayer switch the panel's layer and depth.
 */
#region

using Game.Core.Common;
using System;
using Game.Core.Event;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project.Player;
using Game.Project.Manager;
using UnityEngine;

#endregion

namespace Game.Gui.Panel
{
    public sealed class PanelTitleEvent : EventBase
    {
        public PanelTitleEvent()
        {
        }

        public PanelTitleEvent(params object[] list)
        {
            ParamsList = list;
        }

        public object[] ParamsList { get; private set; }
    }

    public class PanelTitle : PanelBase
    {
        [SerializeField] private UILabel _goldAmount;
        [SerializeField] private UILabel _bonusAmount;
        [SerializeField] private UIButton _menuBtn;
        [SerializeField] private UIButton _backBtn;
        [SerializeField] private UISprite _menuRemind;
        [SerializeField] private UIPlayTween _uiPlayTween;
        [SerializeField] private Component.UiMarquee _uiMarquee;
        public EventDispatcher<PanelTitleEvent> Event { get; private set; }
        /// <summary>
        /// Set by the current page; BackBtnOnClick uses it once and then clears it, while the
        /// menu's home action only receives a copy.
        /// </summary>
        public Action leftBtnCb;
        public Action rightBtnCb;

        #region Member
        /// <summary>
        /// The panel depth captured at the first awake, restored by MoveToSystemLayer after
        /// MoveToUILayer has set the depth to 0.
        /// </summary>
        private int _backupDepth;
        private UIPanel _uiPanelScript;
        #endregion

        #region Property

        public bool IsPlayingTween { get; private set; }

        #endregion

        #region Panel Event

        protected override void OnPanelAwake()
        {
            Event = new EventDispatcher<PanelTitleEvent>();
            IsPlayingTween = false;

            // Depth is captured only when the panel script is first fetched, so a repeated awake
            // does not overwrite the stored depth.
            if (_uiPanelScript== null)
            {
                _uiPanelScript = GetComponent<UIPanel>();
                _backupDepth = _uiPanelScript.depth;
            }

            _menuBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = HomeBtnOnClick;
            _backBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = BackBtnOnClick;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            // These listeners are added on every enable and removed in OnPanelDisable, so a hidden
            // title bar does not update its labels.
            SingletonBase<Project.PlayerData>.Instance.Info.Event.AddListener(Project.Player.InfoEventType.RefreshGold, RefreshGold);
            SingletonBase<Project.PlayerData>.Instance.Info.Event.AddListener(Project.Player.InfoEventType.RefreshBonus, RefreshBonus);
            SingletonBase<Project.PlayerData>.Instance.Role.Event.AddListener(Project.Player.RoleEventType.DOWNLOAD_REWARD, RefreshMenuRemind);
            _uiMarquee.Show();
        }

        protected override void OnPanelDisable()
        {
            SingletonBase<Project.PlayerData>.Instance.Info.Event.RemoveListener(Project.Player.InfoEventType.RefreshGold, RefreshGold);
            SingletonBase<Project.PlayerData>.Instance.Info.Event.RemoveListener(Project.Player.InfoEventType.RefreshBonus, RefreshBonus);
            SingletonBase<Project.PlayerData>.Instance.Role.Event.RemoveListener(Project.Player.RoleEventType.DOWNLOAD_REWARD, RefreshMenuRemind);
            _uiMarquee.Hide();
        }

        protected override void OnPanelUpdate()
        {
        }


        protected override void OnPanelDestroy()
        {
        }

        #endregion

        #region Method

        private void RefreshGold(InfoEvent evt = null)
        {
            _goldAmount.text = SingletonBase<Project.PlayerData>.Instance.Info.GetMoneyString();
        }

        private void RefreshBonus(InfoEvent evt = null)
        {
            // "F0" formats without decimals, e.g. a bonus of 12.6 shows as "13".
            _bonusAmount.text = SingletonBase<Project.PlayerData>.Instance.Info.Bonus.ToString("F0");
        }

        private void RefreshMenuRemind(RoleEvent evt = null)
        {
            // Hides the reminder sprite whatever event arrives; nothing in this panel ever shows
            // it.
            _menuRemind.gameObject.SetActive(false);
        }

        private void HomeBtnOnClick(GameObject go)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_TITLE_MENU_BTN_ON_CLICK);
            SceneGlobal.Instance.PlaySound("game_click");
            // The menu receives the current back action as its home action, without clearing
            // leftBtnCb here.
            SceneGlobal.Instance.PanelMenu.OnHomeBtnClickDo = this.leftBtnCb;
            SceneGlobal.Instance.PanelMenu.Show();
        }

        private void BackBtnOnClick(GameObject go)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_TITLE_BACK_BTN_ON_CLICK);
            SceneGlobal.Instance.PlaySound("game_click");
            if (leftBtnCb != null)
            {
                // The callback is cleared before it runs, so a second click during the same
                // transition does nothing and the callback can install a new leftBtnCb.
                var cb = leftBtnCb;
                leftBtnCb = null;
                cb();
            }
        }

        public void Show()
        {
            // Labels are refreshed directly here, because the event listeners only react to
            // changes made after enable.
            RefreshBonus();
            RefreshGold();
            RefreshMenuRemind();
            SetActive(true);
            PlayTweener(true);
        }

        #endregion

        protected override void OnSetActive(bool bActive)
        {
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Runs callbacks still queued from an unfinished tween, including its unlock, so that
            // lock is released and IsPlayingTween is reset before a new tween starts.
            if (_uiPlayTween.onFinished.Count > 0)
                EventDelegate.Execute(_uiPlayTween.onFinished);

            var lockKeyString = "TitleBarTween" + (isForward ? "(in)" : "(out)");
            Game.Project.Manager.LockManager.Instance.LockAll(lockKeyString);
            IsPlayingTween = true;

            EventDelegate.Callback finished = () =>
                                              {
                                                  Game.Project.Manager.LockManager.Instance.UnlockAll(lockKeyString);
                                                      IsPlayingTween = false;
                                              };
            // Added as one-shot, so each play's unlock runs once and is then removed from
            // onFinished.
            EventDelegate.Add(_uiPlayTween.onFinished, finished, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true); //避免重複新增Action
            }

            _uiPlayTween.tweenGroup = (isForward ? 0 : 1);
            _uiPlayTween.Play(true);
        }

        /// <summary>
        /// The default hides at once without a tween. With false, the panel is deactivated only
        /// after the reverse tween's finish callbacks run.
        /// </summary>
        public void Hide(bool immediate = true)
        {
            if (immediate)
            {
                SetActive(false);
            }
            else
            {
                PlayTweener(false, () =>
                {
                    SetActive(false);
                });
            }
        }

        public void MoveToUILayer()
        {
            gameObject.layer = LayerMask.NameToLayer("UI");
            // A depth of 0 puts the panel at the base of the UI layer; MoveToSystemLayer undoes
            // this with the stored depth.
            _uiPanelScript.depth = 0;
        }
        public void MoveToSystemLayer()
        {
            gameObject.layer = LayerMask.NameToLayer("System");
            _uiPanelScript.depth = _backupDepth;
        }


    }
}
