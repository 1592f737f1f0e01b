/*
 * Runs the bonus pick screen, where each button's index in _btns is the choice number handed to
 * ChoiceCb when it is clicked. Each choice also has light-step, door and money sprite animations,
 * a row of magnification icons, and a shared two-digit timer display. Most Show and Hide methods
 * come in two forms: an all-choices form that loops over one list, and a ByChoice form that does
 * the work for a single index. Awake wires the buttons and then calls Reset, so everything starts
 * hidden and the timer starts at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component {
    public class UiSlotBonusPoke : MonoBehaviour {
        /// <summary>
        /// Index i of _btns is choice i. The other lists are read with the same index, so their
        /// entries must follow the same order and cover those indices.
        /// </summary>
        [SerializeField]
        List<UIButton> _btns;
        [SerializeField]
        List<UISpriteAnimation> _lighstep;
        [SerializeField]
        List<UISpriteAnimation> _effdoor;
        [SerializeField]
        List<UISpriteAnimation> _effmoney;
        [SerializeField]
        List<UISprite> _icon100;
        [SerializeField]
        List<UISprite> _icon300;
        [SerializeField]
        List<UISprite> _icon800;
        [SerializeField]
        List<UISprite> _icon1500;
        [SerializeField]
        List<UISprite> _icon3000;
        [SerializeField]
        Timer _timer;

        void Awake() {
            for (var choice = 0; choice < _btns.Count; choice++) {
                // Copies the loop variable so each lambda keeps its own index. Capturing choice
                // directly would make every button report the loop's final value, _btns.Count.
                int _choice = choice;
                // Set replaces any handlers already on onClick, so the button reports only through
                // OnClickChoice.
                EventDelegate.Set(_btns[choice].onClick, () => { OnClickChoice(_choice); });
            }

            // The timer is zeroed and hidden, and every door, light-step, money and magnification
            // element is hidden before any interaction.
            Reset();
        }

        //
        // choice
        //

        public Action<int> ChoiceCb {
            get;
            set;
        }

        /// <summary>
        /// Forwards the clicked index to ChoiceCb. If no callback is assigned, the click is
        /// dropped.
        /// </summary>
        public void OnClickChoice(int choice) {
            if (ChoiceCb != null) {
                ChoiceCb(choice);
            }
        }

        public void Reset() {
            _timer.Reset();
            HideEffDoor();
            HideLightstep();
            HideEffMoney();
            HideMagnification();
        }

        /// <summary>
        /// Applies one result to every choice by looping over _icon100.Count. The default of 100
        /// shows the 100 icon on all of them.
        /// </summary>
        public void ShowMagnification(int result = 100) {
            for (int i = 0; i < _icon100.Count; i++) {
                ShowMagnificationByChoice(i, result);
            }
        }

        /// <summary>
        /// Enables at most one of the five icons. For example, result 800 leaves only _icon800 on,
        /// while any value other than 100, 300, 800, 1500 or 3000 turns all five off.
        /// </summary>
        public void ShowMagnificationByChoice(int choice, int result) {
            _icon100[choice].enabled = (result == 100);
            _icon300[choice].enabled = (result == 300);
            _icon800[choice].enabled = (result == 800);
            _icon1500[choice].enabled = (result == 1500);
            _icon3000[choice].enabled = (result == 3000);
        }

        public void HideMagnification() {
            for (int i = 0; i < _icon100.Count; i++) {
                HideMagnificationByChoice(i);
            }
        }

        public void HideMagnificationByChoice(int choice) {
            _icon100[choice].enabled = false;
            _icon300[choice].enabled = false;
            _icon800[choice].enabled = false;
            _icon1500[choice].enabled = false;
            _icon3000[choice].enabled = false;
        }

        public void ShowLightstep(bool enabled, bool needResetToBeginning = true) {
            for (int i = 0; i < _lighstep.Count; i++) {
                ShowLightstepByChoice(i, enabled, needResetToBeginning);
            }
        }

        /// <summary>
        /// Activates the object, then optionally pauses and rewinds to the first frame, then
        /// enables the animation. enabled only sets loop, so the animation is enabled either way
        /// and repeats only when enabled is true.
        /// </summary>
        public void ShowLightstepByChoice(int choice, bool enabled, bool needResetToBeginning = true) {
            var lightstep = _lighstep[choice];
            if (!lightstep.gameObject.activeSelf) {
                lightstep.gameObject.SetActive(true);
            }

            if (needResetToBeginning) {
                if (lightstep.isPlaying) {
                    lightstep.Pause();
                }
                lightstep.ResetToBeginning();
            }
            lightstep.loop = enabled;
            lightstep.enabled = true;
        }

        public void HideLightstep(bool needResetToBeginning = true) {
            for (int i = 0; i < _lighstep.Count; i++) {
                HideLightstepByChoice(i, needResetToBeginning);
            }
        }

        /// <summary>
        /// Rewinding before hiding means a later show with needResetToBeginning false still starts
        /// from the first frame. Passing false here keeps the current frame.
        /// </summary>
        public void HideLightstepByChoice(int choice, bool needResetToBeginning = true) {
            var lightstep = _lighstep[choice];
            if (needResetToBeginning) {
                if (lightstep.isPlaying) {
                    lightstep.Pause();
                }
                lightstep.ResetToBeginning();
            }
            lightstep.enabled = false;
            if (lightstep.gameObject.activeSelf) {
                lightstep.gameObject.SetActive(false);
            }
        }

        public void ShowEffDoor(bool enabled, bool needResetToBeginning = true) {
            for (int i = 0; i < _effdoor.Count; i++) {
                ShowEffDoorByChoice(i, enabled, needResetToBeginning);
            }
        }

        /// <summary>
        /// Unlike the light step, enabled chooses between Play and Pause. With false, the component
        /// stays enabled but paused on its current frame, which is the first frame when the reset
        /// ran.
        /// </summary>
        public void ShowEffDoorByChoice(int choice, bool enabled, bool needResetToBeginning = true) {
            var effdoor = _effdoor[choice];
            if (!effdoor.gameObject.activeSelf) {
                effdoor.gameObject.SetActive(true);
            }

            if (needResetToBeginning) {
                if (effdoor.isPlaying) {
                    effdoor.Pause();
                }
                effdoor.ResetToBeginning();
            }
            effdoor.enabled = true;
            if (enabled) {
                effdoor.Play();
            } else {
                effdoor.Pause();
            }
        }

        public void HideEffDoor(bool needResetToBeginning = true) {
            for (int i = 0; i < _effdoor.Count; i++) {
                HideEffDoorByChoice(i, needResetToBeginning);
            }
        }

        public void HideEffDoorByChoice(int choice, bool needResetToBeginning = true) {
            var effdoor = _effdoor[choice];
            if (needResetToBeginning) {
                if (effdoor.isPlaying) {
                    effdoor.Pause();
                }
                effdoor.ResetToBeginning();
            }
            effdoor.enabled = false;
            if (effdoor.gameObject.activeSelf) {
                effdoor.gameObject.SetActive(false);
            }
        }

        public void ShowEffMoney(bool enabled, bool needResetToBeginning = true) {
            for (int i = 0; i < _effmoney.Count; i++) {
                ShowEffMoneyByChoice(i, enabled, needResetToBeginning);
            }
        }

        /// <summary>
        /// Follows the same sequence as ShowEffDoorByChoice, applied to the money animation.
        /// </summary>
        public void ShowEffMoneyByChoice(int choice, bool enabled, bool needResetToBeginning = true) {
            var effmoney = _effmoney[choice];
            if (!effmoney.gameObject.activeSelf) {
                effmoney.gameObject.SetActive(true);
            }

            if (needResetToBeginning) {
                if (effmoney.isPlaying) {
                    effmoney.Pause();
                }
                effmoney.ResetToBeginning();
            }
            effmoney.enabled = true;
            if (enabled) {
                effmoney.Play();
            } else {
                effmoney.Pause();
            }
        }

        public void HideEffMoney(bool needResetToBeginning = true) {
            for (int i = 0; i < _effmoney.Count; i++) {
                HideEffMoneyByChoice(i, needResetToBeginning);
            }
        }

        public void HideEffMoneyByChoice(int choice, bool needResetToBeginning = true) {
            var effmoney = _effmoney[choice];
            if (needResetToBeginning) {
                if (effmoney.isPlaying) {
                    effmoney.Pause();
                }
                effmoney.ResetToBeginning();
            }
            effmoney.enabled = false;
            if (effmoney.gameObject.activeSelf) {
                effmoney.gameObject.SetActive(false);
            }
        }

        //
        // timer
        //

        public void ShowTimer(int time) {
            // Time must be set before Show, because Show reads it to pick the digit sprites.
            _timer.Time = time;
            _timer.Show();
        }

        public void HideTimer() {
            _timer.Hide();
        }

        /// <summary>
        /// Serializable so its sprite references are assigned in the inspector as part of the
        /// owning component.
        /// </summary>
        [Serializable]
        public class Timer {
            [SerializeField]
            UISprite _timerText;
            [SerializeField]
            UISprite _digitInTens;
            [SerializeField]
            UISprite _digitInOnes;

            public int Time {
                get;
                set;
            }

            /// <summary>
            /// Zeroes Time and both digit sprites and deactivates all three objects, so a later
            /// Show without setting Time displays 00.
            /// </summary>
            public void Reset() {
                Time = 0;
                _digitInTens.spriteName = "num0";
                _digitInOnes.spriteName = "num0";
                _timerText.gameObject.SetActive(false);
                _digitInTens.gameObject.SetActive(false);
                _digitInOnes.gameObject.SetActive(false);
            }

            public void Show() {
                if (!_timerText.gameObject.activeSelf) {
                    _timerText.gameObject.SetActive(true);
                }
                if (!_digitInTens.gameObject.activeSelf) {
                    _digitInTens.gameObject.SetActive(true);
                }
                if (!_digitInOnes.gameObject.activeSelf) {
                    _digitInOnes.gameObject.SetActive(true);
                }

                // Splits Time into two sprite names. For example, Time 27 gives num2 and num7, and
                // Time 5 gives num0 and num5.
                _digitInTens.spriteName = "num" + Time / 10;
                _digitInOnes.spriteName = "num" + Time % 10;
            }

            /// <summary>
            /// Only deactivates the objects. Time and the digit sprites keep their values.
            /// </summary>
            public void Hide() {
                _timerText.gameObject.SetActive(false);
                _digitInTens.gameObject.SetActive(false);
                _digitInOnes.gameObject.SetActive(false);
            }
        }
    }
}
