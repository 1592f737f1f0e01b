/*
 * Shows the win or lose result panel of a bonus round, with round text, bonus texts and a
 * formatted bonus amount, and reports its lifecycle through callbacks. Show fills the widgets from
 * the properties and activates the object; OnEnable then plays the move-in tween and calls
 * EnableCb when it finishes. Hide plays the move-out tween and then deactivates the object, which
 * calls DisbleCb through OnDisable. Either the button or an automatic press five seconds after
 * Show runs BtnCb once.
 */
using System;
using Game.Gui.Panel;
using UnityEngine;

namespace Game.Gui.Component {
    public class UiSlotBonusSettlement : MonoBehaviour {
        [SerializeField]
        TweenPosition _moveInPosTween;
        [SerializeField]
        TweenPosition _moveOutPosTween;
        [SerializeField]
        GameObject _win;
        [SerializeField]
        GameObject _lose;
        [SerializeField]
        UIButton _btn;
        [SerializeField]
        UILabel _roundLabel;
        [SerializeField]
        UILabel _bonusLabel;
        [SerializeField]
        UILabel _bonusSourceLabel;
        [SerializeField]
        UILabel _bonus;

        /// <summary>
        /// Set only by Show and cleared by Reset. This keeps the activations and hides that happen
        /// before any Show from playing the tweens.
        /// </summary>
        bool _needMoveInAndOut;

        void Awake() {
            // Reset deactivates the object, so the panel stays hidden until Show.
            Reset();

            EventDelegate.Add(_btn.onClick, () => { OnClickBtn(); });
        }

        void OnEnable() {
            if (_needMoveInAndOut) {
                if (_moveInPosTween == null) {
                    return;
                }

                // Rewinds so the tween starts from its first position on every enable.
                _moveInPosTween.ResetToBeginning();
                EventDelegate.Add(_moveInPosTween.onFinished, new EventDelegate.Callback(() => {
                    if (EnableCb != null) {
                        EnableCb();
                    }
                }));
                _moveInPosTween.Play(true);
            } else {
                if (EnableCb != null) {
                    EnableCb();
                }
            }
        }

        void OnDisable() {
            if (DisbleCb != null) {
                DisbleCb();
            }
        }

        public bool IsSuccess {
            get;
            set;
        }

        public string RoundText {
            get;
            set;
        }

        public string BonusText {
            get;
            set;
        }

        public string BonusSourceText {
            get;
            set;
        }

        public int Bonus {
            get;
            set;
        }

        public Action BtnCb {
            get;
            set;
        }

        public Action EnableCb {
            get;
            set;
        }

        public Action DisbleCb {
            get;
            set;
        }

        public void Reset() {
            IsSuccess = false;
            RoundText = string.Empty;
            BonusText = string.Empty;
            BonusSourceText = string.Empty;
            _needMoveInAndOut = false;
            _win.SetActive(false);
            _lose.SetActive(false);
            gameObject.SetActive(false);
        }

        public void Show() {
            _win.SetActive(IsSuccess);
            _lose.SetActive(!IsSuccess);
            _roundLabel.text = RoundText;
            _bonusLabel.text = BonusText;
            _bonusSourceLabel.text = BonusSourceText;
            // N0 formats with group separators and no decimals. For example, 1234567 becomes
            // 1,234,567 under a culture that uses commas.
            _bonus.text = Bonus.ToString("N0");

            _needMoveInAndOut = true;
            gameObject.SetActive(true);

            // Schedules an automatic button press after five seconds unless the quick-spin check
            // returns true. OnClickBtn cancels it if the player clicks first.
            if(!PanelSlot1Play.CallLuaQuickSpinPanelIsSpicalStop()){
                Invoke("OnClickBtn", 5f);
            }
        }

        public void Hide() {
            if (_needMoveInAndOut) {
                if (_moveOutPosTween == null) {
                    gameObject.SetActive(false);
                    return;
                }

                _moveOutPosTween.ResetToBeginning();
                EventDelegate.Add(_moveOutPosTween.onFinished, new EventDelegate.Callback(() => {
                    // The object may already be inactive when the tween finishes, and this check
                    // skips deactivating it again.
                    if (gameObject.activeInHierarchy) {
                        gameObject.SetActive(false);
                    }
                }));
                _moveOutPosTween.Play(true);
            } else {
                gameObject.SetActive(false);
            }
        }

        void OnClickBtn() {
            if (BtnCb != null) {
                BtnCb();
                // Clearing the callback makes it one-shot, so a later press or the timed invoke
                // cannot run it again.
                BtnCb = null;
            }
            if (IsInvoking("OnClickBtn")) {
                CancelInvoke("OnClickBtn");
            }
        }
    }
}
