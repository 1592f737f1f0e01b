/*
 * Tracks a loading progress value and shows or hides a full-screen loading panel with a black mask
 * and a text sprite. While the panel is visible, the system UI and UI are locked under the
 * "Loading" key. Callers push a target through UpdateProgressBar, and each update frame moves an
 * internal factor toward it in 0.03 steps. RunDone reports when that factor has reached exactly 1.
 * DoFlyIn resets progress and shows the panel, and DoFlyOut hides it.
 */
using Game.Core.Gui.Interface;
using Game.Core.Gui.Panel;
using Game.Project.Manager;
using TitanUtil;
using UnityEngine;
using Game.Core.Common;

namespace Game.Core.Scene
{
    public class PanelLoading : PanelBase, ILoadingBehavior
    {
        public UISprite blackMask;
        public UISprite text;


        /// <summary>
        /// Target value set by callers through UpdateProgressBar; _factor chases it.
        /// </summary>
        private float _progress = 0f;
        /// <summary>
        /// Animated value, clamped to 0..1; in this class only RunDone reads it.
        /// </summary>
        private float _factor = 0f;
        /// <summary>
        /// Set to true only while the body of DoFlyIn or DoFlyOut runs; both clear it again before
        /// returning.
        /// </summary>
        private bool _waitFly;

        #region override function
        protected override void OnPanelAwake()
        {
            Init();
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

            // Example: with _progress at 0.5, _factor goes 0, 0.03, 0.06 … and stops at about
            // 0.51, so it can pass the target by less than one step.
            if (_factor < _progress)
            {
                // 進度條動畫時間不宜太長
                _factor = Mathf.Clamp(_factor + 0.03f, 0, 1);
            }
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        public void UpdateProgressBar(float progress)
        {
            _progress = progress;
        }

        public void DoFlyIn()
        {
            if (_waitFly)
            {
                return;
            }

			_waitFly = true;
			// Both values are zeroed before showing, so a previous load's progress does not carry
			// into this one.
			_progress = 0f;
			_factor = 0f;
			Show(1);
			_waitFly = false;
        }

        public void DoFlyOut()
        {
            if (_waitFly)
            {
                return;
            }

			_waitFly = true;
			Hide ();
			_waitFly = false;
        }

        public bool WaitFlyedIn()
        {
            return _waitFly;
        }

        public bool WaitFlyedOut()
        {
            return _waitFly;
        }

        public bool RunDone()
        {

            // True only when _factor equals 1.0 exactly, which the clamp produces once a step
            // would pass 1, i.e. after _progress is set above roughly 0.99.
            if (Mathf.Abs(_factor - 1.0f) <= 0.0f)
            {
                return true;
            }


            return false;
        }

        private void Init()
        {
            _waitFly = false;
            _factor = 0.0f;
        }

		public void Show(float blackbgAlpha = 1,bool showText = true)
		{
			gameObject.SetActive (true);
			// The mask alpha and text visibility are applied on every call, so each Show sets its
			// own look.
			blackMask.alpha = blackbgAlpha;
			text.gameObject.SetActive (showText);
			LockManager.Instance.LockSystemUI("Loading");
			LockManager.Instance.LockUI("Loading",true);
		}

		public void Hide()
		{
			gameObject.SetActive (false);
			// Puts the mask and text back to their default look and releases both locks that Show
			// took under the same key.
			blackMask.alpha = 1f;
			text.gameObject.SetActive (true);
			LockManager.Instance.UnlockSystemUI("Loading");
			LockManager.Instance.UnlockUI("Loading",true);
		}
    }
}
