/*
 * Drives a loading-screen panel whose progress bar eases toward a target set by the caller, and
 * which flies in and out with tweens. UpdateProgressBar only stores the target. Each panel update
 * then moves the shown value up by a fixed step and rewrites the percentage label, except while a
 * fly tween is running. DoFlyIn plays tween group 1, and DoFlyOut plays group 2 and deactivates
 * the panel when it ends. The _waitFly flag blocks a second fly and freezes the bar until the
 * running tween's finish callback clears it, and enabling the panel resets all flags and the bar
 * to zero.
 */
using TitanUtil;
using UnityEngine;
using Game.Core.Extension;

namespace Game.Gui.Panel
{
    using Game.Core.Gui.Interface;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Core.Event;

    public class PanelTransitions : Game.Core.Gui.Panel.PanelBase, ILoadingBehavior
    {
        [SerializeField]
        private UIProgressBar _progressBar;

        [SerializeField]
        private UILabel _progressText;

        public EventDispatcher<PanelTransitionsEvent> Event { get; private set; }

        /// <summary>
        /// Target value from UpdateProgressBar; the bar only chases it and never jumps to it.
        /// </summary>
        private float _progress;

        /// <summary>
        /// Value actually shown, rising toward _progress by 0.03 per update and capped at 1.
        /// </summary>
        private float _factor;

        private float _time;

        private bool _flyedIn;

        private bool _flyedOut;

        private bool _waitFly;

        private UIPlayTween _playTween;

        protected override void OnPanelAwake()
        {
            Event = new EventDispatcher<PanelTransitionsEvent>();

            // Reuses an existing UIPlayTween if one is present. includeChildren lets tweens on
            // child objects take part, and resetOnPlay restarts them from their start on each fly.
            _playTween = gameObject.GetAddComponent<UIPlayTween>();
            _playTween.includeChildren = true;
            _playTween.playDirection = AnimationOrTween.Direction.Forward;
            _playTween.resetOnPlay = true;
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
            if (_waitFly)
            {
                return;
            }

            // The bar only rises, so lowering the target leaves it where it is. The step can pass
            // a target below 1: a factor of 0.50 with a target of 0.51 becomes 0.53. Starting from
            // 0, it takes 34 updates to reach 1.
            if (_factor < _progress)
            {
                _factor = Mathf.Clamp(_factor + 0.03f, 0, 1);

                _progressBar.value = _factor;
            }

            SetProgressNumber();
        }

        protected override void OnPanelEnable()
        {
            Init();
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        public void UpdateProgressBar(float progress)
        {
            _progress = progress;
        }

        public void DoFlyIn()
        {
            // 因為切換場景才執行特效控制，而設順序是 Close -> Open，所以這個面板要在 close 完成後才打開，否則
            // 會卡在 close
            if (!IsActive)
            {
                SetActive(true);
            }

            // 上一句執行前 Close 部分會將 isActive 改為 false
            if (!IsActive)
            {
                SetActive(true);
            }

            if (_waitFly || _flyedIn)
            {
                return;
            }

            // Registered one-shot, so each fly leaves no handler behind for the next tween.
            EventDelegate.Add(_playTween.onFinished, () => 
            {
                _flyedIn = true;
                _waitFly = false;
            }, true);

            _waitFly = true;
            _flyedIn = false;

            // Only tweeners in group 1 play here; fly-out uses group 2.
            _playTween.tweenGroup = 1;
            _playTween.Play(true);
        }

        public void DoFlyOut()
        {
            if (_waitFly || _flyedOut)
            {
                return;
            }

            EventDelegate.Add(_playTween.onFinished, () =>
            {
                _flyedOut = true;
                _waitFly = false;

                // After this, the next enable runs Init, so the panel can fly in again.
                SetActive(false);
            }, true);

            _waitFly = true;
            _flyedOut = false;

            _playTween.tweenGroup = 2;
            _playTween.Play(true);
        }

        public bool WaitFlyedIn()
        {
            // True while a tween runs and no fly-in has finished since the last Init.
            return _waitFly && !_flyedIn;
        }

        public bool WaitFlyedOut()
        {
            return _waitFly && !_flyedOut;
        }

        public bool RunDone()
        {
            // Exact float equality works because Clamp caps _factor at exactly 1 and the bar is
            // set from _factor. It turns true once the shown value has been clamped to 1.
            return _progressBar.value == 1f && _factor == _progressBar.value;
        }

        private void SetProgressNumber()
        {
            // The cast truncates, so 0.999 shows as "099%" and only 1 shows "100%".
            int number = (int)(_factor * 100);
            string formatNumber = number.ToString("000");
            _progressText.text = formatNumber + "%";
        }

        private void Init()
        {
            _flyedOut = false;
            _flyedIn = false;
            _waitFly = false;

            _factor = 0f;

            // Also clears the stored target, so the bar does not climb back toward a target left
            // from the previous load.
            ResetProgressBar();
            SetProgressNumber();
        }

        public void ResetProgressBar()
        {
            _progress = 0f;
            _factor = 0f;
            _progressBar.value = _progress;
        }
    }

    /// <summary>
    /// Event payload for the panel's dispatcher; the parameterless constructor leaves Value null.
    /// </summary>
    public sealed class PanelTransitionsEvent : EventBase
    {
        private object _value;

        public PanelTransitionsEvent()
        {
        }

        public PanelTransitionsEvent(object value)
        {
            _value = value;
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }
    }
}
