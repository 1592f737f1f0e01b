/*
 * Drives a six-button mahjong action menu with chow, pong, kong, ready hand, win and pass. The
 * caller offers a subset of actions with SetChoice, registers a callback with SetBtnCb, can point
 * an arrow at one button with SetDirective, and slides the menu in and out with MoveIn and
 * MoveOut. A click goes through OnBtnClick, which turns the pressed button into a code from 0 for
 * pass to 5 for win, the same codes SetDirective takes, and passes that code to the callback. The
 * six flags written by SetChoice are shared state that OnBtnClick reads to decide whether a press
 * counts.
 */
using System;
using Game.Core.Common;
using Game.Core.Scene;

namespace Game.Gui.Component {
    public class UiMjActionChoiceMenu : UnityEngine.MonoBehaviour {

        /// <summary>
        /// Set at the start of MoveIn and cleared at the start of MoveOut or by Reset, before any
        /// slide tween has finished.
        /// </summary>
        public bool IsMoveIn { get; private set; }

        /// <summary>
        /// Each action has a button, the collider that the tween finish handlers switch on and off,
        /// and the sprite names SetChoice applies when the action is offered (On) or not (Off).
        /// </summary>
        public UIButton chow;
        public UnityEngine.Collider2D chowBtnCollider;
        public string chowOnSpriteName;
        public string chowOffSpriteName;
        public UIButton pong;
        public UnityEngine.Collider2D pongBtnCollider;
        public string pongOnSpriteName;
        public string pongOffSpriteName;
        public UIButton kong;
        public UnityEngine.Collider2D kongBtnCollider;
        public string kongOnSpriteName;
        public string kongOffSpriteName;
        public UIButton readyHands;
        public UnityEngine.Collider2D readyHandsBtnCollider;
        public string readyHandsOnSpriteName;
        public string readyHandsOffSpriteName;
        public UIButton win;
        public UnityEngine.Collider2D winBtnCollider;
        public string winOnSpriteName;
        public string winOffSpriteName;
        public UIButton pass;
        public UnityEngine.Collider2D passBtnCollider;
        public string passOnSpriteName;
        public string passOffSpriteName;

        public UIPlayTween playTween;
        public UnityEngine.GameObject directiveArrow;

        /// <summary>
        /// Receives the action code from OnBtnClick; while it is null, a press only plays the click
        /// sound.
        /// </summary>
        private Action<int> _btnCb;

        private bool isChow;
        private bool isPong;
        private bool isKong;
        private bool isReadyHands;
        private bool isWin;
        private bool isPass;

        #region UnityInvoke

        /// <summary>
        /// AddMissingComponent keeps a single listener per button, and all six listeners share
        /// OnBtnClick, which tells the buttons apart by the clicked GameObject.
        /// </summary>
        private void Start() {
            var eventListener = chow.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
            eventListener = pong.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
            eventListener = kong.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
            eventListener = readyHands.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
            eventListener = win.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
            eventListener = pass.gameObject.AddMissingComponent<UJUIEventListener>();
            eventListener.onClick = OnBtnClick;
        }

        #endregion

        /// <summary>
        /// Hides the menu by scaling it to zero, without playing the out-tween, and clears the
        /// flags, the callback and the arrow.
        /// </summary>
        public void Reset() {
            // With every flag false, SetChoice returns before changing any sprite, so the buttons
            // keep the sprites they showed last.
            SetChoice(false, false, false, false, false, false);
            SetBtnCb(null);
            directiveArrow.SetActive(false);

            IsMoveIn = false;
            gameObject.transform.localScale = UnityEngine.Vector3.zero;
        }

        public void SetBtnCb(Action<int> btnCb) {
            _btnCb = btnCb;
        }

        public void SetChoice(bool chow, bool pong, bool kong, bool readyHands, bool win, bool pass) {
            isChow = chow;
            isPong = pong;
            isKong = kong;
            isReadyHands = readyHands;
            isWin = win;
            isPass = pass;

            if (!isChow && !isPong && !isKong && !isReadyHands && !isWin && !isPass) {
                return;
            }
            // Gives all four state sprites the same name, so hover, press and disabled look like
            // normal, then applies the Normal state immediately. A button left unassigned is
            // skipped.
            Action<bool, UIButton, string, string> setBtnSpriteAction = (isOpen, btn, onSpriteName, offSpriteName) => {
                if (btn == null) {
                    return;
                }
                btn.normalSprite = isOpen ? onSpriteName : offSpriteName;
                btn.hoverSprite = isOpen ? onSpriteName : offSpriteName;
                btn.pressedSprite = isOpen ? onSpriteName : offSpriteName;
                btn.disabledSprite = isOpen ? onSpriteName : offSpriteName;
                btn.SetState(UIButtonColor.State.Normal, true);
            };
            setBtnSpriteAction(isChow, this.chow, chowOnSpriteName, chowOffSpriteName);
            setBtnSpriteAction(isPong, this.pong, pongOnSpriteName, pongOffSpriteName);
            setBtnSpriteAction(isKong, this.kong, kongOnSpriteName, kongOffSpriteName);
            setBtnSpriteAction(isReadyHands, this.readyHands, readyHandsOnSpriteName, readyHandsOffSpriteName);
            setBtnSpriteAction(isWin, this.win, winOnSpriteName, winOffSpriteName);
            setBtnSpriteAction(isPass, this.pass, passOnSpriteName, passOffSpriteName);
        }

        /// <param name="choiceDirective">默认值是-1（没有倾向选择），选项有{不胡（0），吃（1），碰（2），杠（3），听牌（4），胡（5）}</param>
        public void SetDirective(int choiceDirective) {
            // Moves the arrow to the x of the chosen button at a fixed local y of 126. Any code
            // outside 0 to 5, such as -1, hides the arrow instead; for example, 2 places it over
            // pong.
            UnityEngine.Transform getTransform;
            switch (choiceDirective) {
                case 0:
                    getTransform = pass.gameObject.transform;
                    break;
                case 1:
                    getTransform = chow.gameObject.transform;
                    break;
                case 2:
                    getTransform = pong.gameObject.transform;
                    break;
                case 3:
                    getTransform = kong.gameObject.transform;
                    break;
                case 4:
                    getTransform = readyHands.gameObject.transform;
                    break;
                case 5:
                    getTransform = win.gameObject.transform;
                    break;
                default:
                    getTransform = null;
                    break;
            }
            if (getTransform == null) {
                directiveArrow.SetActive(false);
                return;
            }
            var setPos = new UnityEngine.Vector3(getTransform.localPosition.x, 126, 0);
            directiveArrow.SetActive(true);
            directiveArrow.transform.localPosition = setPos;
        }

        /// <summary>
        /// Shows the menu at full scale at once and plays tween group 0 forward. The colliders and
        /// doneCb run only in the finish handler, and EventDelegate.Set replaces whatever handler
        /// an earlier move left.
        /// </summary>
        public void MoveIn(Action doneCb = null) {
            IsMoveIn = true;
            gameObject.transform.localScale = UnityEngine.Vector3.one;
            EventDelegate.Set(playTween.onFinished, delegate {
                chowBtnCollider.enabled = true;
                pongBtnCollider.enabled = true;
                kongBtnCollider.enabled = true;
                readyHandsBtnCollider.enabled = true;
                winBtnCollider.enabled = true;
                passBtnCollider.enabled = true;
                if (doneCb != null) {
                    doneCb();
                }
            });
            playTween.tweenGroup = 0;
            playTween.Play(true);
        }

        /// <summary>
        /// The colliders go off and the scale drops to zero only after tween group 1 finishes, so
        /// the menu stays visible while it slides out.
        /// </summary>
        public void MoveOut() {
            IsMoveIn = false;
            EventDelegate.Set(playTween.onFinished, (delegate {
                chowBtnCollider.enabled = false;
                pongBtnCollider.enabled = false;
                kongBtnCollider.enabled = false;
                readyHandsBtnCollider.enabled = false;
                winBtnCollider.enabled = false;
                passBtnCollider.enabled = false;
                gameObject.transform.localScale = UnityEngine.Vector3.zero;
            }));
            playTween.tweenGroup = 1;
            playTween.Play(true);
        }

        /// <summary>
        /// A press on a button whose action is not offered yields -1, and the callback still gets
        /// it. For example, with only pong and pass offered, pressing kong sends -1 and pressing
        /// pong sends 2.
        /// </summary>
        private void OnBtnClick(UnityEngine.GameObject obj) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            int tempChoiceDirective = -1;
            if (isPass && obj == pass.gameObject) {
                tempChoiceDirective = 0;
            } else if (isChow && obj == chow.gameObject) {
                tempChoiceDirective = 1;
            } else if (isPong && obj == pong.gameObject) {
                tempChoiceDirective = 2;
            } else if (isKong && obj == kong.gameObject) {
                tempChoiceDirective = 3;
            } else if (isReadyHands && obj == readyHands.gameObject) {
                tempChoiceDirective = 4;
            } else if (isWin && obj == win.gameObject) {
                tempChoiceDirective = 5;
            }
            if (_btnCb != null) {
                _btnCb(tempChoiceDirective);
            }
        }
    }
} // Game.Gui.Component 
