/*
 * Shows and hides a first-deposit popup with tweens, holding UI locks for as long as it is open.
 * Show activates the panel, fills the button label and content sprite, plays the "in" tween group
 * and locks both UI and system UI under the key "FirstDeposit". Hide plays the "out" group, and
 * only when that tween finishes does ClosePanel deactivate the panel and release the same two
 * locks. During each tween, a separate key locks everything until the tween's onFinished callbacks
 * run.
 */
using UnityEngine;

using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Form.Table;
using Game.RpcImplement;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelFirstDeposit : PanelBase 
    {
        #region Ui variables
        [SerializeField]
        private UIPlayTween _uiPlayTween;
        [SerializeField]
        private UIButton _closeBtn;
        [SerializeField]
        private UILabel _btnLabel;
        [SerializeField]
        private UISprite _contentSprite;
        #endregion
        #region Life Cycle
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
        #endregion        

        public void Show()
        {            
            // The early return keeps a second Show from locking again. Each lock taken here is
            // released once, by ClosePanel.
            if (IsActive == true)
                return;

            if(IsActive == false)
                SetActive(true);

            SetFirstDepositUI();
            PlayTweener(true,null);
            // Both lock calls use the key "FirstDeposit", which must match the unlock calls in
            // ClosePanel.
            SingletonBase<LockManager>.Instance.LockUI("FirstDeposit",false);            
            SingletonBase<LockManager>.Instance.LockSystemUI("FirstDeposit");
        }

        public void Hide(){            
            if (IsActive == false)
                return;
            // ClosePanel is passed as the finish callback, so the panel stays active and locked
            // until the "out" tween has played.
            PlayTweener(false,ClosePanel);
        }

        private void InitPanel()
        {
            // The click handler is assigned once, at awake, rather than on each Show.
            _closeBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = CloseBtnOnClick;            
        }

        private void SetFirstDepositUI()
        {
            _btnLabel.text = DefString.Confirm;
            _contentSprite.spriteName = "deposit_sprite_word003";
        }

        private void ClosePanel()
        {
            SetActive(false);

            SingletonBase<LockManager>.Instance.UnlockUI("FirstDeposit",false);
            SingletonBase<LockManager>.Instance.UnlockSystemUI("FirstDeposit");
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Each direction gets its own key, such as "FirstDepositTween(in)", so the in and out
            // tweens lock and unlock independently.
            string lockKeyString = "FirstDepositTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback unlock = delegate()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            // The unlock is added as a one-shot NGUI delegate. It fires for this tween only and
            // does not build up over repeated shows.
            EventDelegate.Add(_uiPlayTween.onFinished, unlock, true);

            if (finishCb != null)
            {
                EventDelegate finishDelegate = new EventDelegate(finishCb);
                EventDelegate.Add(_uiPlayTween.onFinished, finishDelegate, true);
            }

            //panel tween
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            // tweenGroup 0 selects the opening tweens and 1 the closing ones.
            _uiPlayTween.Play(true);
        }

        private void CloseBtnOnClick(GameObject go)
        {
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_FIRST_DEPOSIT_CLOSE_BTN, null);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            Hide();
        }
    }    
}
