/*
 * Drives the loading bar panel. ShowLoading locks the UI under "LoadingBar", resets the bar and
 * plays the in-tween. Callers push a target with UpdateProgressBar, and every update frame moves
 * the bar toward it and redraws a three-digit percentage built from number sprites. HideLoading
 * plays the out-tween, then runs the caller's callback, deactivates the panel and releases the
 * locks. RunDone reports when the bar is full, and SetDownloadText shows an extra info line.
 */
using System;
using Game.Core.Gui.Interface;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project.Manager;
using TitanUtil;
using UnityEngine;
using Game.Common;
using Game.Core.Common;

namespace Game.Gui.Panel
{
    public class PanelLoadingBar : PanelBase
    {
        #region Fields
        [SerializeField]
        private UIPlayTween _uiPlayTween;
        [SerializeField]
        private UIProgressBar _loadingBar;
        [SerializeField]
        private UISprite[] _loadingText;
        [SerializeField]
        private UILabel _info;

        private float _progress = 0f;
        private float _factor = 0f;
        private float _time = 0f;
        private bool _waitFly;
        #endregion

        #region override function

        protected override void OnPanelAwake()
        {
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
            if (_waitFly)
            {
                return;
            }

            // The bar rises 0.03 per frame toward the target. An empty-to-full run takes 34
            // frames: 33 steps reach about 0.99, and the 34th is clamped to 1.
            if (_factor < _progress)
            {
                // 進度條動畫時間不宜太長
                _factor = Mathf.Clamp(_factor + 0.03f, 0, 1);
                _loadingBar.value = _factor;
            }
            // The digits are redrawn every frame, even when the bar did not move.
            SetProgressNumber();
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        public void ShowLoading()
        {
            // Called before the panel appears and before any lock is taken.
            SceneGlobal.Instance.SetMsgBoxDepthUpperThanLoading();

            LockManager.Instance.LockSystemUI("LoadingBar");
            LockManager.Instance.LockUI("LoadingBar",true);
            Init();
            SetActive(true);
            PlayTweener(true);
            SceneGlobal.Instance.PlaySound("sys_ui");
        }

        public void HideLoading(Action cb = null)
        {
            // When the panel is already hidden, the callback runs immediately and no tween plays.
            if (!gameObject.activeInHierarchy)
            {
                if (null != cb)
                {
                    cb();
                }
                return;
            }

            PlayTweener(false, delegate ()
            {
                if (null != cb)
                {
                    cb();
                }

                // The callback runs before deactivation and unlocking, inside the out-tween's
                // finished event.
                SetActive(false);
                LockManager.Instance.UnlockSystemUI ("LoadingBar");
				LockManager.Instance.UnlockUI("LoadingBar",true);
            });
        }

        public void UpdateProgressBar(float progress)
        {
            _progress = progress;
        }

        public bool RunDone()
        {
            // An exact comparison can succeed because the clamp in OnPanelUpdate sets both values
            // to exactly 1.0.
            if (_loadingBar.value == 1.0f && _factor == _loadingBar.value)
            {
                return true;
            }

            return false;
        }

        private void SetProgressNumber()
        {
            // Example: _factor 0.5 gives 50, formatted "050", so the sprites become loading_num_0,
            // loading_num_5 and loading_num_0; the clamp keeps the top at "100".
            int intProgress = (int)(_factor * 100);
            string progress = intProgress.ToString("000");
            char[] arrchar = progress.ToCharArray();
            string numFormat = "loading_num_{0}";
            // _loadingText must hold at least three sprites, one per digit.
            _loadingText[0].spriteName = string.Format(numFormat, arrchar[0]);
            _loadingText[1].spriteName = string.Format(numFormat, arrchar[1]);
            _loadingText[2].spriteName = string.Format(numFormat, arrchar[2]);
        }

        public void SetDownloadText(string text)
        {
            if (!_info.gameObject.activeInHierarchy)
            {
                // The info label is shown on first use and stays active; Init only clears its
                // text.
                _info.gameObject.SetActive(true);
            }
            _info.text = text;
        }

        private void Init()
        {
            _waitFly = false;
            _factor = 0.0f;
            // ResetProgressBar also zeroes the target, so a previous load's value does not carry
            // over; SetProgressNumber then shows "000".
            ResetProgressBar();
            SetProgressNumber();
            _info.text = string.Empty;
        }

        public void ResetProgressBar()
        {
            _progress = 0f;
            _factor = 0f;
            _loadingBar.value = _progress;
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
			string lockKeyString = "LoadingBarTween" + (isForward?"(in)":"(out)");
			// This tween locks the system UI and the UI under a direction-specific key, rather
			// than locking all input.
			LockManager.Instance.LockSystemUI(lockKeyString);
			LockManager.Instance.LockUI(lockKeyString,false);
			EventDelegate.Callback cb = delegate() {
				LockManager.Instance.UnlockSystemUI(lockKeyString);
				LockManager.Instance.UnlockUI(lockKeyString,false);
			};
			EventDelegate.Add (_uiPlayTween.onFinished, cb, true);

			if(finishCb != null)
				EventDelegate.Add (_uiPlayTween.onFinished, new EventDelegate (finishCb),true);
			_uiPlayTween.tweenGroup = isForward ?  0 : 1;
			_uiPlayTween.Play (true);
        }
    }
}
