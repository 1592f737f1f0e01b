/*
 * Presents a rock-paper-scissors round as UI: the player's three choice buttons, the AI's choice
 * display, a two-digit countdown, and win, lose and draw animations. The MonoBehaviour holds
 * serialized helper objects (Timer, DrawEffect, AiMora, PlayerMora and four LoseWinEffect
 * instances) and forwards each public Show/Hide call to the right one. The round's results come
 * from a caller, which drives these methods and learns the player's pick through ChoiceCb. Awake
 * runs Reset, which hides every part, disables the buttons and binds their clicks to
 * OnClickChoice. The cycling animations run through InvokeRepeating by method name, so each Start
 * call needs a matching Stop call.
 */
using System;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component{
	public class UiSlotBonusMora: MonoBehaviour{
        /// <summary>
        /// Receives the MoraType of a clicked button from OnClickChoice; while it is null, clicks
        /// are dropped.
        /// </summary>
        public Action<MoraType> ChoiceCb {set;get;}
		[SerializeField] private PlayerMora _playerMora;
		[SerializeField] private AiMora _aiMora;
        /// <summary>
        /// AI results always use this single effect, while player results choose one of the three
        /// effects below by MoraType.
        /// </summary>
        [SerializeField] private LoseWinEffect _aiLoseWinEffect;
		[SerializeField] private LoseWinEffect _scissorsLoseWinEffect;
		[SerializeField] private LoseWinEffect _rockLoseWinEffect;
		[SerializeField] private LoseWinEffect _paperLoseWinEffect;
		[SerializeField] private DrawEffect _drawEffect;
        [SerializeField] private Timer _timer;
        [SerializeField] private UISprite _vsSprite;
        
        /// <summary>
        /// Runs Reset before any caller touches the panel; Reset dereferences _vsSprite and the
        /// button backgrounds without checks, so those must be assigned in the inspector.
        /// </summary>
        private void Awake(){
            Reset();
        }

        /// <summary>
        /// Public so the click lambdas bound in Reset can reach it; passes the choice through
        /// unchanged.
        /// </summary>
        public void OnClickChoice(MoraType moraType){
            if(ChoiceCb!=null){
                ChoiceCb(moraType);
            }
        }

        /// <summary>
        /// Returns every part to its hidden, unchosen state and leaves the buttons disabled, so a
        /// caller must call PlayerChoosingEnabled(true) before a pick can register.
        /// EventDelegate.Set replaces the onClick list rather than appending, so repeated Resets
        /// still leave one handler per button.
        /// </summary>
        public void Reset(){
            _timer.Reset();
            _drawEffect.Reset();
            _playerMora.Reset();
            _aiMora.Reset();
            _aiLoseWinEffect.Reset();
            _scissorsLoseWinEffect.Reset();
            _rockLoseWinEffect.Reset();
            _paperLoseWinEffect.Reset();
            _vsSprite.gameObject.SetActive(false);
            PlayerChoosingEnabled(false);
            EventDelegate.Set(_playerMora.ScissorsBtn.onClick,()=>OnClickChoice(MoraType.SCISSORS));
            EventDelegate.Set(_playerMora.RockBtn.onClick,()=>OnClickChoice(MoraType.ROCK));
            EventDelegate.Set(_playerMora.PaperBtn.onClick,()=>OnClickChoice(MoraType.PAPER));
        }
        
        /// <summary>
        /// Every switch below handles exactly these three values; any other integer cast to
        /// MoraType reaches the default branch and only logs a warning.
        /// </summary>
        public enum MoraType{
            SCISSORS=0,
            ROCK=1,
            PAPER=2,
        }

        /// <summary>
        /// Countdown shown as two digit sprites whose names are "num" followed by a single digit.
        /// </summary>
        [Serializable]
        public class Timer{
            /// <summary>
            /// Show renders this as tens and ones digits, so it displays correctly for 0 to 99; for
            /// example 45 gives num4 and num5, and 7 gives num0 and num7.
            /// </summary>
            public int Time {set;get;}
            
            [SerializeField]private UISprite _timerText;
            [SerializeField]private UISprite _digitInTens;
            [SerializeField]private UISprite _digitInOnes;
            /// <summary>
            /// Zeroes the value and both digit sprites, then hides all three sprites.
            /// </summary>
            public void Reset(){
                Time = 0;
                _digitInTens.spriteName="num0";
                _digitInOnes.spriteName="num0";
                _timerText.gameObject.SetActive(false);
			    _digitInTens.gameObject.SetActive(false);
			    _digitInOnes.gameObject.SetActive(false);
            }
            
            /// <summary>
            /// Activates only the sprites that are inactive, then reads Time, so Time must be set
            /// before this call, as ShowTimer does.
            /// </summary>
            public void Show(){
                if(!_timerText.gameObject.activeSelf)_timerText.gameObject.SetActive(true);
                if(!_digitInTens.gameObject.activeSelf)_digitInTens.gameObject.SetActive(true);
                if(!_digitInOnes.gameObject.activeSelf)_digitInOnes.gameObject.SetActive(true);
                _digitInTens.spriteName = "num"+(Time/10);
                _digitInOnes.spriteName = "num"+(Time%10);
            }    

            /// <summary>
            /// Leaves Time and the digit sprite names as they are; the next Show overwrites the
            /// digits anyway.
            /// </summary>
            public void Hide(){
                _timerText.gameObject.SetActive(false);
				_digitInTens.gameObject.SetActive(false);
				_digitInOnes.gameObject.SetActive(false);
            }
        }

		/// <summary>
		/// Logs a warning and returns, rather than throwing, when the draw effect is unset.
		/// </summary>
		public void ShowDraw(){ //平手的接口
			if(_drawEffect==null){
                Log.Warn("_drawEffect is null.");
                return;
            }
			_drawEffect.Show();
		}

		public void HideDraw(){ //平手的接口
			if(_drawEffect==null){
                Log.Warn("_drawEffect is null.");
                return;
            }
			_drawEffect.Hide();
		}

        /// <summary>
        /// Draw animation whose resting position is the TweenPosition's start point: Show plays the
        /// sprite animation at that point, and Hide moves it with the tween, then deactivates it.
        /// </summary>
        [Serializable]
		public class DrawEffect{
			/// <summary>
			/// The tween's 'from' value serves as the home position; Vector3.zero if the tween is
			/// missing.
			/// </summary>
			private Vector3 OriginalLocalPos{
				get{
                    if(_tweenPosition==null){
                        Log.Warn("tweenPosition is null");
                        return Vector3.zero;
                    }
					return _tweenPosition.@from;
				}
			}

			/// <summary>
			/// Show, Hide and Reset toggle this object, the tween's GameObject, not the sprite
			/// animation's own GameObject.
			/// </summary>
			private GameObject DrawEffectObj{
				get{
                    if(_tweenPosition==null){
                        Log.Warn("tweenPosition is null");
                        return null;
                    }
					return _tweenPosition.gameObject;
				}
			}
			[SerializeField] private UISpriteAnimation _spriteAnimation;
			[SerializeField] private TweenPosition _tweenPosition;

			/// <summary>
			/// Snaps the object back to the home position and deactivates it, undoing any movement
			/// left by Hide.
			/// </summary>
			public void Reset(){
                if(DrawEffectObj==null){
                    Log.Warn("DrawEffectObj is null");
                    return;
                }
				DrawEffectObj.transform.localPosition = OriginalLocalPos;
				DrawEffectObj.SetActive(false);
			}

			/// <summary>
			/// Checks only _spriteAnimation, but DrawEffectObj is dereferenced directly, so
			/// _tweenPosition must also be assigned. The object is moved back home first because an
			/// earlier Hide leaves it at the tween's end point.
			/// </summary>
			public void Show(){
                if(_spriteAnimation==null){
                    Log.Warn("spriteAnimation is null.");
                    return;
                }
				if( !DrawEffectObj.activeSelf ){
					DrawEffectObj.SetActive(true);
				}
				if( DrawEffectObj.transform.localPosition!= OriginalLocalPos){
					DrawEffectObj.transform.localPosition= OriginalLocalPos;
				}
				// Restarts from the first frame even if the animation is still playing.
				_spriteAnimation.ResetToBeginning();
				_spriteAnimation.Play();
			}

			/// <summary>
			/// The object is activated first so the tween can run, then the tween restarts from
			/// 'from' and plays forward. When it finishes, the object is deactivated at the tween's
			/// end position until Show or Reset moves it back.
			/// </summary>
			public void Hide(){
                if(_tweenPosition==null){
                    Log.Warn("tweenPosition is null.");
                    return;
                }
				if( !DrawEffectObj.activeSelf )DrawEffectObj.SetActive(true);
				_tweenPosition.ResetToBeginning();
				_tweenPosition.AddOnFinished(() => DrawEffectObj.SetActive(false));
				_tweenPosition.Play(true);
			}
		}

		/// <summary>
		/// AI results share one LoseWinEffect, so showing the AI win also hides any AI lose
		/// animation.
		/// </summary>
		public void ShowAiWin(){ //AI胜利的接口
			if(_aiLoseWinEffect==null){
                Log.Warn("_aiLoseWinEffect is null.");
                return;
            }
            _aiLoseWinEffect.ShowWin();
		}

		public void HideAiWin(){ //AI胜利的接口
			if(_aiLoseWinEffect==null){
                Log.Warn("_aiLoseWinEffect is null.");
                return;
            }
            _aiLoseWinEffect.HideWin();
		}

		/// <summary>
		/// Also hides the AI win animation, because LoseWinEffect.ShowLose calls HideWin.
		/// </summary>
		public void ShowAiLose(){ //AI失败的接口
			if(_aiLoseWinEffect==null){
                Log.Warn("_aiLoseWinEffect is null.");
                return;
            }
            _aiLoseWinEffect.ShowLose();
		}

		public void HideAiLose(){ //AI失败的接口
			if(_aiLoseWinEffect==null){
                Log.Warn("_aiLoseWinEffect is null.");
                return;
            }
			_aiLoseWinEffect.HideLose();
		}

        /// <summary>
        /// No finish callback is passed, so the AiMora choice method replaces the alpha tween's
        /// finish handler with one that does nothing.
        /// </summary>
        public void ShowAiChoice(MoraType moraType){
            switch(moraType){
                case MoraType.SCISSORS:
                    _aiMora.ShowScissorsChoice(); break;
                case MoraType.ROCK:
                    _aiMora.ShowRockChoice(); break;
                case MoraType.PAPER:
                    _aiMora.ShowPaperChoice(); break;
                default:
                    Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

        /// <summary>
        /// Clears the AI display to no choice, then plays the AI cycling animation at once and
        /// every 0.8 seconds. The string must match ShowAiMoraAni's name, and calling this twice
        /// without Stop schedules two repeats.
        /// </summary>
        public void StartAiMoraAni(){
            _aiMora.ShowNoneChoice();
            InvokeRepeating("ShowAiMoraAni", 0.0f, 0.8f);
        }

        /// <summary>
        /// Stops only future ticks; a play already in progress runs to its end and can still
        /// trigger MoraAniFinalCb.
        /// </summary>
        public void StopAiMoraAni(){
            CancelInvoke("ShowAiMoraAni");
        }

        private void ShowAiMoraAni(){
            _aiMora.ShowMoraAni();
        }

        /// <summary>
        /// AI side of the round: three choice objects, each with an alpha and a scale tween, and a
        /// background sprite that switches between "bg_bk" for no choice and "ai" once a choice is
        /// shown.
        /// </summary>
        [Serializable]
        public class AiMora{
            /// <summary>
            /// Read when the animation finishes, not when it starts, so it can be assigned after
            /// ShowMoraAni is called.
            /// </summary>
            public Action MoraAniFinalCb {set;get;}

            /// <summary>
            /// Looks up the UISprite on _moraAni's tween target once and caches it; the result is
            /// null if _moraAni is missing, and the callers that set spriteName would then throw.
            /// </summary>
            public UISprite Bg {
                get{
                    if(_bg == null){
                        if(_moraAni == null){
                            return null;
                        }
                        _bg = _moraAni.tweenTarget.GetComponent<UISprite>();
                    }
                    return _bg;
                }
            }
            [SerializeField] private UIPlayTween _moraAni;
            [SerializeField] private TweenAlpha scissorsTweenAlpha;
            [SerializeField] private TweenScale scissorsTweenScale;
            [SerializeField] private TweenAlpha rockTweenAlpha;
            [SerializeField] private TweenScale rockTweenScale;
            [SerializeField] private TweenAlpha paperTweenAlpha;
            [SerializeField] private TweenScale paperTweenScale;
            private UISprite _bg;

            /// <summary>
            /// Hides the cycling animation's target without a null check on _moraAni, then shows
            /// all three choice objects again.
            /// </summary>
            public void Reset(){
                _moraAni.tweenTarget.SetActive(false);
                ShowNoneChoice();
            }

            /// <summary>
            /// All three alpha tweens must be present, or the method returns before changing
            /// anything. This method reactivates the objects that the Hide*Choice methods
            /// deactivate.
            /// </summary>
            public void ShowNoneChoice(){
                if(scissorsTweenAlpha==null){
                    Log.Warn("scissorsTweenAlpha is null.");
                    return;
                }
                if(rockTweenAlpha==null){
                    Log.Warn("rockTweenAlpha is null.");
                    return;
                }
                if(paperTweenAlpha==null){
                    Log.Warn("paperTweenAlpha is null.");
                    return;
                }
                if( !scissorsTweenAlpha.gameObject.activeSelf )scissorsTweenAlpha.gameObject.SetActive(true);
                if( !rockTweenAlpha.gameObject.activeSelf )rockTweenAlpha.gameObject.SetActive(true);
                if( !paperTweenAlpha.gameObject.activeSelf )paperTweenAlpha.gameObject.SetActive(true);
                Bg.spriteName = "bg_bk";
            }

            /// <summary>
            /// Plays the scale tween forward and the alpha tween in reverse. EventDelegate.Set
            /// replaces any earlier finish handler, so only the most recent finishCb runs, once the
            /// alpha tween ends. The other two choice objects are left untouched.
            /// </summary>
            public void ShowScissorsChoice(Action finishCb=null){
                if(scissorsTweenAlpha==null){
                    Log.Warn("scissorsTweenAlpha is null.");
                    return;
                }
                if(scissorsTweenScale==null){
                    Log.Warn("scissorsTweenScale is null.");
                    return;
                }
                EventDelegate.Set(scissorsTweenAlpha.onFinished,()=>{
                    if(finishCb!=null){
                        finishCb();
                    }
                });
                scissorsTweenScale.Play(true);
                scissorsTweenAlpha.Play(false);
                Bg.spriteName = "ai";
            }

            /// <summary>
            /// Only deactivates the object; ShowNoneChoice is what brings it back.
            /// </summary>
            public void HideScissorsChoice(){
                if(scissorsTweenAlpha==null){
                    Log.Warn("scissorsTweenAlpha is null.");
                    return;
                }
                if( scissorsTweenAlpha.gameObject.activeSelf )scissorsTweenAlpha.gameObject.SetActive(false);
            }

            /// <summary>
            /// Same steps as ShowScissorsChoice, using the rock tweens.
            /// </summary>
            public void ShowRockChoice(Action finishCb = null){
                if(rockTweenAlpha==null){
                    Log.Warn("rockTweenAlpha is null.");
                    return;
                }
                if(rockTweenScale==null){
                    Log.Warn("rockTweenScale is null.");
                    return;
                }
                EventDelegate.Set(rockTweenAlpha.onFinished,()=>{
                    if(finishCb!=null){
                        finishCb();
                    }
                });
                rockTweenScale.Play(true);
                rockTweenAlpha.Play(false);
                Bg.spriteName = "ai";
            }

            public void HideRockChoice(){
                if(rockTweenAlpha==null){
                    Log.Warn("rockTweenAlpha is null.");
                    return;
                }
                if( rockTweenAlpha.gameObject.activeSelf )rockTweenAlpha.gameObject.SetActive(false);
            }

            /// <summary>
            /// Same steps as ShowScissorsChoice, using the paper tweens.
            /// </summary>
            public void ShowPaperChoice(Action finishCb = null){
                if(paperTweenAlpha==null){
                    Log.Warn("paperTweenAlpha is null.");
                    return;
                }
                if(paperTweenScale==null){
                    Log.Warn("paperTweenScale is null.");
                    return;
                }
                EventDelegate.Set(paperTweenAlpha.onFinished,()=>{
                    if(finishCb!=null){
                        finishCb();
                    }
                });
                paperTweenScale.Play(true);
                paperTweenAlpha.Play(false);
                Bg.spriteName = "ai";
            }
            
            public void HidePaperChoice(){
                if(paperTweenAlpha==null){
                    Log.Warn("paperTweenAlpha is null.");
                    return;
                }
                if( paperTweenAlpha.gameObject.activeSelf )paperTweenAlpha.gameObject.SetActive(false);
            }

            /// <summary>
            /// Each call adds a one-shot finish handler, which is removed after it fires, so every
            /// InvokeRepeating tick pairs with one callback. Setting tweenGroup to 3 limits
            /// playback to the tweens in group 3 on the target.
            /// </summary>
            public void ShowMoraAni(){
                if(_moraAni==null){
                    Log.Warn("_moraAni is null.");
                    return;
                }
                EventDelegate.Add(_moraAni.onFinished,()=>{
                    if(MoraAniFinalCb!=null){
                        MoraAniFinalCb();
                    }
                },true);
                _moraAni.tweenGroup = 3;
                _moraAni.Play(true);
            }
        }

        /// <summary>
        /// All three player effects must be assigned, even though only one is used; otherwise it
        /// warns and returns. For example, ROCK plays _rockLoseWinEffect's win animation and hides
        /// that effect's lose animation.
        /// </summary>
        public void ShowPlayerWin(MoraType moraType){
            if(_scissorsLoseWinEffect==null){
                Log.Warn("_scissorsLoseWinEffect is null.");
                return;
            }
            if(_rockLoseWinEffect==null){
                Log.Warn("_rockLoseWinEffect is null.");
                return;
            }
            if(_paperLoseWinEffect==null){
                Log.Warn("_paperLoseWinEffect is null.");
                return;
            }
            switch(moraType){
                case MoraType.SCISSORS: 
                    _scissorsLoseWinEffect.ShowWin(); break;
                case MoraType.ROCK: 
                    _rockLoseWinEffect.ShowWin(); break;
                case MoraType.PAPER: 
                    _paperLoseWinEffect.ShowWin(); break;
                default: Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

		/// <summary>
		/// Same null checks as ShowPlayerWin; hides only the win animation of the effect that
		/// matches moraType.
		/// </summary>
		public void HidePlayerWin(MoraType moraType){
            if(_scissorsLoseWinEffect==null){
                Log.Warn("_scissorsLoseWinEffect is null.");
                return;
            }
            if(_rockLoseWinEffect==null){
                Log.Warn("_rockLoseWinEffect is null.");
                return;
            }
            if(_paperLoseWinEffect==null){
                Log.Warn("_paperLoseWinEffect is null.");
                return;
            }
            switch(moraType){
                case MoraType.SCISSORS: 
                    _scissorsLoseWinEffect.HideWin(); break;
                case MoraType.ROCK: 
                    _rockLoseWinEffect.HideWin(); break;
                case MoraType.PAPER: 
                    _paperLoseWinEffect.HideWin(); break;
                default: Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

        /// <summary>
        /// Plays the lose animation on the chosen type's effect, which also hides that effect's win
        /// animation.
        /// </summary>
        public void ShowPlayerLose(MoraType moraType){
            if(_scissorsLoseWinEffect==null){
                Log.Warn("_scissorsLoseWinEffect is null.");
                return;
            }
            if(_rockLoseWinEffect==null){
                Log.Warn("_rockLoseWinEffect is null.");
                return;
            }
            if(_paperLoseWinEffect==null){
                Log.Warn("_paperLoseWinEffect is null.");
                return;
            }
            switch(moraType){
                case MoraType.SCISSORS: 
                    _scissorsLoseWinEffect.ShowLose(); break;
                case MoraType.ROCK: 
                    _rockLoseWinEffect.ShowLose(); break;
                case MoraType.PAPER: 
                    _paperLoseWinEffect.ShowLose(); break;
                default: Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

		/// <summary>
		/// Same null checks as ShowPlayerWin; hides only the matching effect's lose animation.
		/// </summary>
		public void HidePlayerLose(MoraType moraType){
            if(_scissorsLoseWinEffect==null){
                Log.Warn("_scissorsLoseWinEffect is null.");
                return;
            }
            if(_rockLoseWinEffect==null){
                Log.Warn("_rockLoseWinEffect is null.");
                return;
            }
            if(_paperLoseWinEffect==null){
                Log.Warn("_paperLoseWinEffect is null.");
                return;
            }
            switch(moraType){
                case MoraType.SCISSORS: 
                    _scissorsLoseWinEffect.HideLose(); break;
                case MoraType.ROCK: 
                    _rockLoseWinEffect.HideLose(); break;
                case MoraType.PAPER: 
                    _paperLoseWinEffect.HideLose(); break;
                default: Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

        /// <summary>
        /// Makes the three buttons and their scale tween objects visible; whether clicks register
        /// depends on PlayerChoosingEnabled.
        /// </summary>
        public void ShowPlayerMora(){
			_playerMora.ShowScissorsBtn();
			_playerMora.ShowRockBtn();
			_playerMora.ShowPaperBtn();
        }

        /// <summary>
        /// Deactivates each button and its scale tween object, which also removes them from input.
        /// </summary>
        public void HidePlayerMora(){
			_playerMora.HideScissorsBtn();
			_playerMora.HideRockBtn();
			_playerMora.HidePaperBtn();
        }

        /// <summary>
        /// Highlights the chosen button's background and gives the other two buttons the "ai"
        /// sprite.
        /// </summary>
        public void ShowPlayChoice(MoraType moraType){
            switch(moraType){
                case MoraType.SCISSORS:
                    _playerMora.ShowScissorsChoice(); break;
                case MoraType.ROCK:
                    _playerMora.ShowRockChoice(); break;
                case MoraType.PAPER:
                    _playerMora.ShowPaperChoice(); break;
                default:
                    Log.Warn("The type has no process: {0}",moraType);break;
            }
        }

        /// <summary>
        /// Toggles the UIButton components, not their GameObjects, so the buttons stay visible
        /// while disabled.
        /// </summary>
        public void PlayerChoosingEnabled(Boolean enabled){
            _playerMora.ScissorsBtnTriggerEnabled(enabled);
            _playerMora.RockBtnTriggerEnabled(enabled);
            _playerMora.PaperBtnTriggerEnabled(enabled);
        }

        /// <summary>
        /// Shows the buttons first so the cycling animation has visible targets, then plays it at
        /// once and every 1.8 seconds; StopPlayerMoraAni must be called to end it.
        /// </summary>
        public void StartPlayerMoraAni(){
            ShowPlayerMora();
            InvokeRepeating("ShowPlayerMoraAni", 0.0f, 1.8f);
        }

        /// <summary>
        /// Like StopAiMoraAni, a play already in progress still finishes and can call
        /// MoraAniFinalCb.
        /// </summary>
        public void StopPlayerMoraAni(){
            CancelInvoke("ShowPlayerMoraAni");
        }

        private void ShowPlayerMoraAni(){
            _playerMora.ShowMoraAni();
        }

        /// <summary>
        /// Time is set before Show because Show reads it to choose the digit sprites.
        /// </summary>
        public void ShowTimer(int time){
            _timer.Time = time;
            _timer.Show();
        }

        public void HideTimer(){
            _timer.Hide();
        }

        /// <summary>
        /// Player side: three buttons whose backgrounds are looked up lazily from each button's
        /// tween target, and a cycling animation that works like AiMora's.
        /// </summary>
        [Serializable]
        public class PlayerMora{
            public Action MoraAniFinalCb {set;get;}
            public UIButton ScissorsBtn{get{return _scissorsBtn;}}
            public UIButton RockBtn{get{return _rockBtn;}}
            public UIButton PaperBtn{get{return _paperBtn;}}
            /// <summary>
            /// Cached after the first lookup; returns null only when the button is unassigned. The
            /// button's tweenTarget must carry a UISprite.
            /// </summary>
            public UISprite ScissorBtnBg {
                get{
                    if(_scissorBtnBg == null){
                        if(ScissorsBtn == null)return null;
                        _scissorBtnBg = ScissorsBtn.tweenTarget.GetComponent<UISprite>();
                    }
                    return _scissorBtnBg;
                }
            }
            public UISprite RockBtnBg {
                get{
                    if(_rockBtnBg == null){
                        if(RockBtn == null)return null;
                        _rockBtnBg = RockBtn.tweenTarget.GetComponent<UISprite>();
                    }
                    return _rockBtnBg;
                }
            }
            public UISprite PaperBtnBg {
                get{
                    if(_paperBtnBg == null){
                        if(PaperBtn == null)return null;
                        _paperBtnBg = PaperBtn.tweenTarget.GetComponent<UISprite>();
                    }
                    return _paperBtnBg;
                }
            }
            [SerializeField] private UIPlayTween _moraAni;
            [SerializeField] private UIButton _scissorsBtn;
            [SerializeField] private UIButton _rockBtn;
            [SerializeField] private UIButton _paperBtn;
            [SerializeField] private TweenScale _scissorsTweenScale;
            [SerializeField] private TweenScale _rockTweenScale;
            [SerializeField] private TweenScale _paperTweenScale;
            private UISprite _scissorBtnBg;
            private UISprite _rockBtnBg;
            private UISprite _paperBtnBg;

            /// <summary>
            /// Hides all three buttons, then restores the unselected "_1" backgrounds; the
            /// background getters must succeed here or Reset throws.
            /// </summary>
            public void Reset(){
                HideScissorsBtn();
                HideRockBtn();
                HidePaperBtn();
                ShowNoneChoice();
            }

            /// <summary>
            /// Disabling the UIButton component stops click handling without hiding the button.
            /// </summary>
            public void ScissorsBtnTriggerEnabled(Boolean enabled){
                ScissorsBtn.enabled = enabled;
            }

            public void RockBtnTriggerEnabled(Boolean enabled){
                RockBtn.enabled = enabled;
            }

            public void PaperBtnTriggerEnabled(Boolean enabled){
                PaperBtn.enabled = enabled;
            }

            /// <summary>
            /// Needs both the tween and the button; if either is missing it returns before
            /// activating anything.
            /// </summary>
            public void ShowScissorsBtn(){
                if(_scissorsTweenScale==null){
                    Log.Warn("_scissorsTweenScale is null.");
                    return;
                }
                if(_scissorsBtn==null){
                    Log.Warn("_scissorsBtn is null.");
                    return;
                }
				if( !_scissorsTweenScale.gameObject.activeSelf )_scissorsTweenScale.gameObject.SetActive(true);
				if( !_scissorsBtn.gameObject.activeSelf )_scissorsBtn.gameObject.SetActive(true);
            }

            /// <summary>
            /// Same checks as ShowScissorsBtn, then deactivates both objects.
            /// </summary>
            public void HideScissorsBtn(){
                if(_scissorsTweenScale==null){
                    Log.Warn("_scissorsTweenScale is null.");
                    return;
                }
                if(_scissorsBtn==null){
                    Log.Warn("_scissorsBtn is null.");
                    return;
                }
				if( _scissorsTweenScale.gameObject.activeSelf )_scissorsTweenScale.gameObject.SetActive(false);
				if( _scissorsBtn.gameObject.activeSelf )_scissorsBtn.gameObject.SetActive(false);
            }

            public void ShowRockBtn(){
                if(_rockTweenScale==null){
                    Log.Warn("_rockTweenScale is null.");
                    return;
                }
                if(_rockBtn==null){
                    Log.Warn("_rockBtn is null.");
                    return;
                }
				if( !_rockTweenScale.gameObject.activeSelf )_rockTweenScale.gameObject.SetActive(true);
				if( !_rockBtn.gameObject.activeSelf )_rockBtn.gameObject.SetActive(true);
            }

            public void HideRockBtn(){
                if(_rockTweenScale==null){
                    Log.Warn("_rockTweenScale is null.");
                    return;
                }
                if(_rockBtn==null){
                    Log.Warn("_rockBtn is null.");
                    return;
                }
				if( _rockTweenScale.gameObject.activeSelf )_rockTweenScale.gameObject.SetActive(false);
				if( _rockBtn.gameObject.activeSelf )_rockBtn.gameObject.SetActive(false);
            }

            public void ShowPaperBtn(){
                if(_paperTweenScale==null){
                    Log.Warn("_paperTweenScale is null.");
                    return;
                }
                if(_paperBtn==null){
                    Log.Warn("_paperBtn is null.");
                    return;
                }
				if( !_paperTweenScale.gameObject.activeSelf )_paperTweenScale.gameObject.SetActive(true);
				if( !_paperBtn.gameObject.activeSelf )_paperBtn.gameObject.SetActive(true);
            }
            
            public void HidePaperBtn(){
                if(_paperTweenScale==null){
                    Log.Warn("_paperTweenScale is null.");
                    return;
                }
                if(_paperBtn==null){
                    Log.Warn("_paperBtn is null.");
                    return;
                }
				if( _paperTweenScale.gameObject.activeSelf )_paperTweenScale.gameObject.SetActive(false);
				if( _paperBtn.gameObject.activeSelf )_paperBtn.gameObject.SetActive(false);
            }

            /// <summary>
            /// The "_1" sprites mark the unselected state for all three buttons.
            /// </summary>
            public void ShowNoneChoice(){
                ScissorBtnBg.spriteName = "scissorsbg_1";
                RockBtnBg.spriteName = "rockbg_1";
                PaperBtnBg.spriteName = "paperbg_1";
            }

            /// <summary>
            /// The chosen button gets its "_2" sprite, and the other two get the "ai" sprite that
            /// AiMora also uses.
            /// </summary>
            public void ShowScissorsChoice(){
                ScissorBtnBg.spriteName = "scissorsbg_2";
                RockBtnBg.spriteName = "ai";
                PaperBtnBg.spriteName = "ai";
            }

            public void ShowRockChoice(){
                ScissorBtnBg.spriteName = "ai";
                RockBtnBg.spriteName = "rockbg_2";
                PaperBtnBg.spriteName = "ai";
            }

            public void ShowPaperChoice(){
                ScissorBtnBg.spriteName = "ai";
                RockBtnBg.spriteName = "ai";
                PaperBtnBg.spriteName = "paperbg_2";
            }

            /// <summary>
            /// Same one-shot callback and group 3 playback as AiMora.ShowMoraAni, applied to the
            /// player's animation.
            /// </summary>
            public void ShowMoraAni(){
                if(_moraAni==null){
                    Log.Warn("_moraAni is null.");
                    return;
                }
                EventDelegate.Add(_moraAni.onFinished,()=>{
                    if(MoraAniFinalCb!=null){
                        MoraAniFinalCb();
                    }
                },true);
                _moraAni.tweenGroup = 3;
                _moraAni.Play(true);
            }
        }

        /// <summary>
        /// Pair of win and lose sprite animations on one spot; showing either one hides the other,
        /// so they never play together.
        /// </summary>
        [Serializable]
        public class LoseWinEffect{
            [SerializeField] private UISpriteAnimation _loseSpriteAnimation;
			[SerializeField] private UISpriteAnimation _winSpriteAnimation;

            /// <summary>
            /// Hides both animations but leaves their parent objects active.
            /// </summary>
            public void Reset(){
                HideLose();
                HideWin();
            }
            /// <summary>
            /// The parent is activated first because an active child under an inactive parent stays
            /// hidden. The animation then restarts from its first frame even if it was mid-play.
            /// </summary>
            public void ShowLose(){
                if(_loseSpriteAnimation==null){
                    Log.Warn("loseSpriteAnimation is null.");
                    return;
                }
                if(_loseSpriteAnimation.transform.parent.gameObject.activeSelf==false){
                    _loseSpriteAnimation.transform.parent.gameObject.SetActive(true);
                }
                if(!_loseSpriteAnimation.gameObject.activeSelf){
                    _loseSpriteAnimation.gameObject.SetActive(true);
                }
                HideWin();
                _loseSpriteAnimation.ResetToBeginning();
				_loseSpriteAnimation.Play();
            }
            /// <summary>
            /// Deactivates only the animation's own object; the parent that ShowLose activated
            /// stays active.
            /// </summary>
            public void HideLose(){
                if(_loseSpriteAnimation==null){
                    Log.Warn("loseSpriteAnimation is null.");
                    return;
                }
                if(_loseSpriteAnimation.gameObject.activeSelf){
                    _loseSpriteAnimation.gameObject.SetActive(false);
                }
            }
            /// <summary>
            /// Mirrors ShowLose: activates the parent and the animation, hides the lose animation,
            /// then restarts the win animation.
            /// </summary>
            public void ShowWin(){
                if(_winSpriteAnimation==null){
                    Log.Warn("winSpriteAnimation is null.");
                    return;
                }
                if(_winSpriteAnimation.transform.parent.gameObject.activeSelf==false){
                    _winSpriteAnimation.transform.parent.gameObject.SetActive(true);
                }
                if(!_winSpriteAnimation.gameObject.activeSelf){
                    _winSpriteAnimation.gameObject.SetActive(true);
                }
                HideLose();
                _winSpriteAnimation.ResetToBeginning();
				_winSpriteAnimation.Play();
            }
            /// <summary>
            /// Leaves the parent active, matching HideLose.
            /// </summary>
            public void HideWin(){
                if(_winSpriteAnimation==null){
                    Log.Warn("winSpriteAnimation is null.");
                    return;
                }
                if(_winSpriteAnimation.gameObject.activeSelf){
                    _winSpriteAnimation.gameObject.SetActive(false);
                }
            }
        }

	}
}
