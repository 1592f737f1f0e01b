/*
 * Shows a join prompt with bet, tai, round and a countdown of waiting seconds, and runs a
 * caller-supplied action when its button is pressed. Show stores the values, fills the labels,
 * starts the countdown coroutine, plays the in-tween and locks the UI under "Join". A button press
 * plays a click sound, invokes the action and calls Hide. Hide's out-tween ends in ClosePanel,
 * which deactivates the panel and releases the "Join" locks. Disabling the panel fires
 * FinishedCallback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Interface;
using Game.Project.Manager;
using TitanUtil;
using UnityEngine;
using Game.Core.Gui.Panel;
using Game.Core.Scene;

namespace Game.Gui.Panel
{
    public class PanelJoinBoard : PanelBase
    {
        #region Fields
        [SerializeField]
        private UIPlayTween _uiPlayTween;
        [SerializeField]
        private UILabel _betLabel;
        [SerializeField]
        private UILabel _taiLabel;
        [SerializeField]
        private UILabel _waitAmountLabel;
        [SerializeField]
        private UILabel _baseLabel;
        [SerializeField]
        private UIButton _btn;

        /// <summary>
        /// Seconds counted down on screen; SetInfo also writes its starting value as the label's
        /// first text.
        /// </summary>
        private uint _waitAmount = 0;
        private int _bet = 0;
        private int _tai = 0;
        private int _round = 0;
        private int _round_type = 0;
        /// <summary>
        /// Action run by the button, replaced on each Show.
        /// </summary>
        private Action _btnCb;
        #endregion

        public bool IsDone
        {
            get
            {
                return !gameObject.activeInHierarchy;
            }
        }

        public Action FinishedCallback { get; set; }

        #region Override Function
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
            if (null != FinishedCallback) {
                FinishedCallback();
                FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        /// <summary>
        /// All input is locked under "JoinBoardTween(in)" or "(out)" until the tween's one-shot
        /// finished handler unlocks it; finishCb, if given, is added to the same finished event.
        /// </summary>
        public void PlayTweener(bool isForward,EventDelegate.Callback finishCb = null)
        {
			string lockKeyString = "JoinBoardTween" + (isForward?"(in)":"(out)");
			LockManager.Instance.LockAll(lockKeyString);
			EventDelegate.Callback cb = delegate() {
				LockManager.Instance.UnlockAll(lockKeyString);
			};
			EventDelegate.Add (_uiPlayTween.onFinished, cb, true);
			if(finishCb != null)
				EventDelegate.Add (_uiPlayTween.onFinished, new EventDelegate (finishCb),true);
			_uiPlayTween.tweenGroup = isForward ?  0 : 1;
			_uiPlayTween.Play (true);
        }
        
        /// <summary>
        /// 顯示Panel
        /// </summary>
        public void Show(uint waitAmount, int bet, int tai, int round, int round_type, Action btnCb)
        {
            // A second Show while the panel is visible is ignored, so the first values and
            // callback are kept.
            if (IsActive)
            {
                return;
            }
            _waitAmount = waitAmount;
            _bet = bet;
            _tai = tai;
            _round = round;
            _round_type = round_type;
            _btnCb = btnCb;
            if (!IsActive)
            {
                SetActive(true);
            }

            SetInfo();

			// With a wait of 1 no countdown runs, and the label keeps the 1 written by SetInfo.
			if (_waitAmount != 1)
				StartCoroutine (ShowWaitAmount ());

            PlayTweener(true);
            LockManager.Instance.LockUI("Join",false);
            LockManager.Instance.LockSystemUI("Join");
        }

        /// <summary>
        /// 隱藏Panel
        /// </summary>
        public void Hide()
        {
            if (!IsActive)
            {
                return;
            }

            PlayTweener(false,ClosePanel);
        }

        private void ClickButton(GameObject go)
        {
			SceneGlobal.Instance.PlaySound("game_click");

            // The listener is attached only to _btn, so this holds for every click routed here.
            if (go == _btn.gameObject) {
                _btnCb();
            }

            Hide();
        }

        private void InitPanel()
        {
            _btn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
        }

        /// <summary>
        /// 設置Info
        /// </summary>
        private void SetInfo()
        {

			_betLabel.text = string.Format ("[F9FA00]{0}", _bet);
			_taiLabel.text = string.Format ("[00EEEC]{0}", _tai);
            // Format string 1105 receives a space, the coloured round number, and string 1106 when
            // _round_type is 0 or 1107 for any other value.
            _baseLabel.text = string.Format(DefString.GetString(1105), " ", string.Format("[FF76F0]{0}", _round), _round_type == 0 ? DefString.GetString(1106) : DefString.GetString(1107));
            _waitAmountLabel.text = _waitAmount.ToString();
        }

		/// <summary>
		/// Example with _waitAmount 3: SetInfo shows 3; after 1 s the label shows 3, after 2 s it
		/// shows 2, and after 3 s it shows 1, which stops the coroutines. With 0 the loop never
		/// runs.
		/// </summary>
		IEnumerator ShowWaitAmount()
		{
			uint showCount = 0;
			uint waitCount = 0;
			while (waitCount < _waitAmount) {
				yield return new WaitForSeconds(1f);
				showCount = _waitAmount - waitCount;
				_waitAmountLabel.text = string.Format("{0}",showCount);
				// StopAllCoroutines halts every coroutine started on this component, not only this
				// countdown.
				if (showCount <= 1)
					StopAllCoroutines ();
				waitCount++;
			}
		}

        /// <summary>
        /// 關閉Panel
        /// </summary>
        private void ClosePanel()
        {
            // Runs from the out-tween's finished event, after the animation has ended.
            SetActive(false);
            LockManager.Instance.UnlockUI("Join",false);
            LockManager.Instance.UnlockSystemUI("Join");
        }
        
    }
}
