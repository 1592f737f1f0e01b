/*
 * Plays one slot2 award celebration. A caller sets the animation type, award kind, win amount and
 * callbacks, and activating the panel then fires the matching Animator trigger, sets the award
 * sprites, shows the Facebook and close buttons and fades in the dark backdrop. From there the
 * animation drives the rest by calling one of the three state handlers with a comma-separated
 * parameter. Those handlers scroll the win amount, take a screenshot, play or stop sounds and, at
 * the end, may start a one-second auto-close countdown. Callbacks fire at most once, and
 * InitGameData clears all caller-set data on deactivation, so each showing must be configured
 * again before activation.
 */
using UnityEngine;

using Game.Core.Extension;

using Game.Project.Player;

using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;

using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;

namespace Game.Gui.Panel
{
    public class PanelSlot2AwardEffect : PanelBase
    {
        /// <summary>
        /// Chooses the Animator trigger through AnimatorTrigger. None maps to an empty trigger
        /// name.
        /// </summary>
        public enum AwardEffectAnimationType : int
        {
            None = 0,
            Star = 1,
            Crown = 2,
            Common = 3,
        }

        /// <summary>
        /// The integer in the first field of an animation event parameter is cast to this enum. For
        /// example "1,2.5" selects ScrollMoney with a 2.5 second scroll, and "4,name,true" plays a
        /// looping sound. The crown and common enums repeat the same numbering.
        /// </summary>
        public enum StarAwardEffectState : int
        {
            Start = 0,
            ScrollMoney,
            Screenshot,
            End,
            PlaySound,
            StopSound,
        }

        public enum CrownAwardEffectState : int
        {
            Start = 0,
            ScrollMoney,
            Screenshot,
            End,
            PlaySound,
            StopSound,
        }

        /// <summary>
        /// Picks both the picture and the text sprite for a common award through CommonAwardPic and
        /// CommonAwardTxt. Every value has an entry in both tables.
        /// </summary>
        public enum CommonAwardType : int
        {
            None = 0,
            Fruit,
            AnyBar,
            Cherry,
            Orange,
            Mango,
            Grape,
            WaterMelon,
            Bar1,
            Bar2,
            Bar3,
            Red7,
            Big,
        }

        public enum CommonAwardEffectState : int
        {
            Start = 0,
            ScrollMoney,
            Screenshot,
            End,
            PlaySound,
            StopSound,
        }

        [SerializeField]
        private Animator _animator = null;

        [SerializeField]
        private UILabel _winMoney = null;

        [SerializeField]
        private UILabel _info = null;

        [SerializeField]
        private UISprite _commonAwardPic = null;

        [SerializeField]
        private UISprite _commonAwardTxt = null;

        [SerializeField]
        private UIButton _fbBtn = null;

        [SerializeField]
        private UIButton _closeBtn = null;

        [SerializeField]
        private UISprite _blackBg = null;

        /// <summary>
        /// Set in the inspector to keep the Facebook button hidden and stop posting, even when a
        /// Facebook binding exists.
        /// </summary>
        [SerializeField]
        private bool _closePostFb = false;

        /// <summary>
        /// Every AwardEffectAnimationType value has an entry, so the lookup in SetAwardEffect only
        /// throws for an integer cast outside the enum.
        /// </summary>
        private Dictionary<AwardEffectAnimationType, string> AnimatorTrigger = new Dictionary<AwardEffectAnimationType, string>() {
            {AwardEffectAnimationType.None , string.Empty},
            {AwardEffectAnimationType.Star , "slot2_award_star"},
            {AwardEffectAnimationType.Crown , "slot2_award_crown"},
            {AwardEffectAnimationType.Common , "slot2_award_common"},
        };

        private Dictionary<CommonAwardType, string> CommonAwardPic = new Dictionary<CommonAwardType,string>() {
            {CommonAwardType.None , string.Empty},
            {CommonAwardType.Fruit , "win_all_fruit"},
            {CommonAwardType.AnyBar , "win_all_anybar"},
            {CommonAwardType.Cherry , "win_all_cherry"},
            {CommonAwardType.Orange , "win_all_orange"},
            {CommonAwardType.Mango , "win_all_mango"},
            {CommonAwardType.Grape , "win_all_grape"},
            {CommonAwardType.WaterMelon , "win_all_watermelon"},
            {CommonAwardType.Bar1 , "win_all_bar1"},
            {CommonAwardType.Bar2 , "win_all_bar2"},
            {CommonAwardType.Bar3 , "win_all_bar3"},
            {CommonAwardType.Red7 , "win_all_7"},
            {CommonAwardType.Big ,"win_big"},
        };

        private Dictionary<CommonAwardType, string> CommonAwardTxt = new Dictionary<CommonAwardType, string>()
        {
            {CommonAwardType.None , string.Empty},
            {CommonAwardType.Fruit , "win_all_fruit_txt"},
            {CommonAwardType.AnyBar , "win_all_anybar_txt"},
            {CommonAwardType.Cherry , "win_all_cherry_txt"},
            {CommonAwardType.Orange , "win_all_orange_txt"},
            {CommonAwardType.Mango , "win_all_mango_txt"},
            {CommonAwardType.Grape , "win_all_grape_txt"},
            {CommonAwardType.WaterMelon , "win_all_watermelon_txt"},
            {CommonAwardType.Bar1 , "win_all_bar1_txt"},
            {CommonAwardType.Bar2 , "win_all_bar2_txt"},
            {CommonAwardType.Bar3 , "win_all_bar3_txt"},
            {CommonAwardType.Red7 , "win_all_7_txt"},
            {CommonAwardType.Big ,"win_big_txt"},
        };

        /// <summary>
        /// Caller-set data for one showing. It is read on activation and when animation events
        /// arrive, and InitGameData resets all of it when OnSetActive receives false.
        /// </summary>
        public AwardEffectAnimationType AwardEffectAnimation { get; set; }
        public CommonAwardType CommonAward { get; set; }

        public long WinMoney { get; set; }

        /// <summary>
        /// Each callback runs at most once: the code that fires it sets it to null right after, so
        /// a repeated animation event or click does not call it again.
        /// </summary>
        public Action StartCallback { get; set; }
        public Action EndCallBack { get; set; }
        public Action<string> ScreenshotCallback { get; set; }
        public Action FbBtnCallBack { get; set; }
        public Action CloseBtnCallBack { get; set; }

        /// <summary>
        /// When enabled, the End state starts AutoClose. AutoClose counts WaitAutoCloseTime down in
        /// whole seconds, then calls AutoCloseCb and closes the panel.
        /// </summary>
        public bool AutoCloseEnabled { get; set; }
        public Action AutoCloseCb { get; set; }
        public float WaitAutoCloseTime { get; set; }

        /// <summary>
        /// Filled in by TakeScreenShot and passed to ScreenshotCallback. DoPostToFb builds the file
        /// path from it.
        /// </summary>
        public string ScreenshotName { get; set; }

        /// <summary>
        /// True only when either Facebook binding check passes and _closePostFb is off. It decides
        /// both whether the Facebook button is shown and whether clicking it posts a photo.
        /// </summary>
        public bool CanPostFb
        {
            get
            {
                bool ret = false;
                if( com.telveza.mars.FacebookFunction.IsBindSysFacebook() || 
                    com.telveza.mars.FacebookFunction.IsBindFacebook() )
                {
                    ret = true;
                }
                return ret && !_closePostFb;
            }
        }

        protected override void OnPanelAwake()
        {

        }

        protected override void OnPanelStart()
        {

        }

        /// <summary>
        /// Button handlers are attached unless the panel is already ready but inactive.
        /// </summary>
        protected override void OnPanelEnable()
        {
            if (IsActive == false && IsReady == true) return;
            UIEventListenerEnabled(true);
        }

        /// <summary>
        /// Handlers are detached unless the panel is both ready and still active.
        /// </summary>
        protected override void OnPanelDisable()
        {
            if (IsActive == true && IsReady == true) return;
            UIEventListenerEnabled(false);
        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelDestroy()
        {

        }

        /// <summary>
        /// Activation applies the configured data in one pass. CanPostFb is read for both the
        /// Facebook button and the info label so they agree, and the info text starts empty until
        /// AutoClose fills it.
        /// </summary>
        protected override void OnSetActive(bool active)
        {
            if (active == true)
            {
                SetAwardEffect(AwardEffectAnimation);
                SetCommonAwardPic(CommonAward);
                SetCommonAwardTxt(CommonAward);

                SetFbBtn(CanPostFb);
                SetCloseBtn(true);
                SetInfo(CanPostFb, string.Empty);
                SetBlackBg(true);
            }
            else
            {
                // Clearing on deactivation keeps a callback set for one showing from firing during
                // the next.
                InitGameData();
            }
        }

        private void InitGameData()
        {
            AwardEffectAnimation = AwardEffectAnimationType.None;
            CommonAward = CommonAwardType.None;
            WinMoney = 0;

            StartCallback = null;
            EndCallBack = null;
            ScreenshotCallback = null;
            FbBtnCallBack = null;
            CloseBtnCallBack = null;

            AutoCloseEnabled = false;
            AutoCloseCb = null;
            WaitAutoCloseTime = 0;

            ScreenshotName = String.Empty;
        }

        private void SetAwardEffect(AwardEffectAnimationType  awardEffectType)
        {
            // The dictionary indexer throws KeyNotFoundException for a value with no entry.
            var trigger = AnimatorTrigger[awardEffectType];
            _animator.SetTrigger(trigger);
        }

        private void SetCommonAwardPic(CommonAwardType commonAwardType)
        {
            if (_commonAwardPic == null)
            {
                Log.Warn("_commonAwardPic is null");
                return;
            }
            var spName = CommonAwardPic[commonAwardType];
            _commonAwardPic.spriteName = spName;
            // Resizes the picture to its own sprite's size. The text sprite below is not resized.
            _commonAwardPic.MakePixelPerfect();
        }

        private void SetCommonAwardTxt(CommonAwardType commonAwardType)
        {
            if (_commonAwardTxt == null)
            {
                Log.Warn("_commonAwardTxt is null");
                return;
            }
            var spName = CommonAwardTxt[commonAwardType];
            _commonAwardTxt.spriteName = spName;
        }

        private void SetWinMoney(double money , double duration)
        {
            if (_winMoney == null)
            {
                Log.Warn("_winMoney is null.");
                return;
            }
            // The label's TurnScrollValue component is fetched through GetAddComponent and given
            // the amount and duration. The long WinMoney arrives here converted to double.
            var win_money_scroll = _winMoney.gameObject.GetAddComponent<TurnScrollValue>();
            win_money_scroll.PlayScrollValue(money, duration, true);
        }

        private void SetFbBtn( bool enabled )
        {
            if (_fbBtn == null)
            {
                Log.Warn("_fbBtn is null.");
                return;
            }
            _fbBtn.gameObject.SetActive(enabled);
        }

        private void SetCloseBtn( bool enabled )
        {
            if (_closeBtn == null)
            {
                Log.Warn("_closeBtn is null.");
                return;
            }
            _closeBtn.gameObject.SetActive(enabled);
        }

        private void SetInfo( bool enabled , string info = null )
        {
            if (_info == null)
            {
                Log.Warn("_info is null.");
                return;
            }
            // Both the enabled flag and the text are overwritten on every call, and the default
            // null text clears the label.
            _info.enabled = enabled;
            _info.text = info;
        }

        private void SetBlackBg( bool enabled )
        {
            if (_blackBg == null)
            {
                Log.Warn("_blackBg is null.");
                return;
            }
            // Alpha is reset to zero first, so the backdrop always fades in from transparent to
            // full opacity over one second. When disabled it simply stays transparent.
            _blackBg.alpha = 0;
            if (enabled)
            {
                var tween = TweenAlpha.Begin(_blackBg.gameObject, 1f, 1f);
                tween.Play(true);
            }
        }

        public void UIEventListenerEnabled(bool enabled)
        {
            // EventDelegate.Set replaces the click list instead of appending, so enabling twice
            // does not register a handler twice.
            if (enabled)
            {
                EventDelegate.Set(_fbBtn.onClick, OnFbBtnOnClick);
                EventDelegate.Set(_closeBtn.onClick, OnCloseBtnOnClick);
            }
            else
            {
                EventDelegate.Remove(_fbBtn.onClick, OnFbBtnOnClick);
                EventDelegate.Remove(_closeBtn.onClick, OnCloseBtnOnClick);
            }
        }

        private void OnFbBtnOnClick()
        {
            SceneGlobal mDialog = SingletonBase<SceneGlobal>.Instance;
            mDialog.PlaySound("game_click");

            // Runs the one-shot FbBtnCallBack and closes the panel. When posting, this is deferred
            // until DoPostToFb finishes, so the panel stays open while the screenshot file is
            // awaited.
            Action lastCall = () =>
            {
                if (FbBtnCallBack != null) 
                {
                    FbBtnCallBack(); FbBtnCallBack = null;
                }
                SetActive(false);
            };

            if (CanPostFb) //Post to Facebook
            {
                StartCoroutine(DoPostToFb(lastCall));
            }
            else
            {
                lastCall();
            }
        }

        private void OnCloseBtnOnClick()
        {
            SceneGlobal mDialog = SingletonBase<SceneGlobal>.Instance;
            mDialog.PlaySound("game_click");

            // Fired before SetActive(false), while the configured callback is still in place.
            if (CloseBtnCallBack != null) { CloseBtnCallBack(); CloseBtnCallBack = null; }
            SetActive(false);
        }

        /// <summary>
        /// Receives the animation event's string parameter: the first comma field is the state
        /// number and any further fields are arguments for that state. A non-numeric state throws
        /// FormatException. A state that needs arguments throws IndexOutOfRangeException if they
        /// are missing. A number outside the enum reaches the default branch and only logs a
        /// warning.
        /// </summary>
        public void OnStarAwardEffectState( string param )
        {
            var args = param.Split(',');
            var awardState = (StarAwardEffectState)Convert.ToInt32(args[0]);
            switch (awardState)
            {
                case StarAwardEffectState.Start:
                    if (StartCallback != null) { StartCallback(); StartCallback = null; }
                    break;

                case StarAwardEffectState.ScrollMoney:
                    // The second field is the scroll duration in seconds, parsed with the current
                    // culture's number format.
                    var money_scroll_duration = Convert.ToDouble(args[1]);
                    SetWinMoney(WinMoney, money_scroll_duration);
                    break;

                case StarAwardEffectState.Screenshot:
                    // The screenshot is taken first, so ScreenshotName already holds the new file
                    // name when it is passed to the callback.
                    TakeScreenShot();
                    if (ScreenshotCallback != null) { ScreenshotCallback(ScreenshotName); ScreenshotCallback = null; }
                    break;

                case StarAwardEffectState.End:
                    if (EndCallBack != null) { EndCallBack(); EndCallBack = null; }
                    if (AutoCloseEnabled)
                    {
                        // Fires AutoClose at once and then every second. AutoClose cancels the
                        // repeat itself when the countdown reaches zero.
                        InvokeRepeating("AutoClose", 0, 1f);
                    }
                    break;

                case StarAwardEffectState.PlaySound:
                    // The format is "4,soundName,isLoop". The third field must read true or false
                    // in any letter case, or Convert.ToBoolean throws.
                    var soundName = args[1];
                    var isLoop = Convert.ToBoolean(args[2]);
                    SingletonBase<SceneGlobal>.Instance.PlaySound(soundName, isLoop);
                    break;

                case StarAwardEffectState.StopSound:
                    SingletonBase<SceneGlobal>.Instance.StopSound();
                    break;

                default:
                    Log.Warn("No Animation State Process[state({0})]",awardState);
                    break;
            }
        }

        /// <summary>
        /// Handles crown animation events with the same parameter format and branch behaviour as
        /// OnStarAwardEffectState.
        /// </summary>
        public void OnCrownAwardEffectState(string param)
        {
            var args = param.Split(',');
            var awardState = (CrownAwardEffectState)Convert.ToInt32(args[0]);
            switch (awardState)
            {
                case CrownAwardEffectState.Start:
                    if (StartCallback != null) { StartCallback(); StartCallback = null; }
                    break;

                case CrownAwardEffectState.ScrollMoney:
                    var money_scroll_duration = Convert.ToDouble(args[1]);
                    SetWinMoney(WinMoney, money_scroll_duration);
                    break;

                case CrownAwardEffectState.Screenshot:
                    TakeScreenShot();
                    if (ScreenshotCallback != null) { ScreenshotCallback(ScreenshotName); ScreenshotCallback = null; }
                    break;

                case CrownAwardEffectState.End:
                    if (EndCallBack != null) { EndCallBack(); EndCallBack = null; }
                    if (AutoCloseEnabled)
                    {
                        InvokeRepeating("AutoClose", 0, 1f);
                    }
                    break;

                case CrownAwardEffectState.PlaySound:
                    var soundName = args[1];
                    var isLoop = Convert.ToBoolean(args[2]);
                    SingletonBase<SceneGlobal>.Instance.PlaySound(soundName, isLoop);
                    break;

                case CrownAwardEffectState.StopSound:
                    SingletonBase<SceneGlobal>.Instance.StopSound();
                    break;

                default:
                    Log.Warn("No Animation State Process[state({0})]", awardState);
                    break;
            }
        }

        /// <summary>
        /// Common-award counterpart of the two handlers above, with identical parsing, one-shot
        /// callbacks and auto-close start.
        /// </summary>
        public void OnCommonAwardEffectState(string param)
        {
            var args = param.Split(',');
            var awardState = (CommonAwardEffectState)Convert.ToInt32(args[0]);
            switch (awardState)
            {
                case CommonAwardEffectState.Start:
                    if (StartCallback != null) { StartCallback(); StartCallback = null; }
                    break;

                case CommonAwardEffectState.ScrollMoney:
                    var money_scroll_duration = Convert.ToDouble(args[1]);
                    SetWinMoney(WinMoney, money_scroll_duration);
                    break;

                case CommonAwardEffectState.Screenshot:
                    TakeScreenShot();
                    if (ScreenshotCallback != null) { ScreenshotCallback(ScreenshotName); ScreenshotCallback = null; }
                    break;

                case CommonAwardEffectState.End:
                    if (EndCallBack != null) { EndCallBack(); EndCallBack = null; }
                    if (AutoCloseEnabled)
                    {
                        InvokeRepeating("AutoClose", 0, 1f);
                    }
                    break;

                case CommonAwardEffectState.PlaySound:
                    var soundName = args[1];
                    var isLoop = Convert.ToBoolean(args[2]);
                    SingletonBase<SceneGlobal>.Instance.PlaySound(soundName, isLoop);
                    break;

                case CommonAwardEffectState.StopSound:
                    SingletonBase<SceneGlobal>.Instance.StopSound();
                    break;

                default:
                    Log.Warn("No Animation State Process[state({0})]", awardState);
                    break;
            }
        }

        private void TakeScreenShot()
        {
            // Slashes in the short date are replaced with dashes so they cannot act as directory
            // separators in the file name.
            ScreenshotName = string.Format("Screenshot_{0}.png", DateTime.Now.ToShortDateString().Replace("/", "-"));
            // The capture can complete after this call returns, which is why DoPostToFb polls for
            // the file instead of reading it at once.
            Application.CaptureScreenshot(ScreenshotName);
        }

        private IEnumerator DoPostToFb(Action finishCb = null)
        {
            // Looks for the relative screenshot name under persistentDataPath.
            string photoPath = string.Format("{0}/{1}", Application.persistentDataPath, ScreenshotName);
            bool isFind = false;
            int count = 0;
            // Checks up to five times, one second apart. A file present on the first check is
            // posted with no wait, and a file that never appears is given up on after about five
            // seconds.
            while (count < 5)
            {
                isFind = File.Exists(photoPath);
                if (isFind == true)
                {
                    break;
                }
                yield return new WaitForSeconds(1.0f);
                ++count;
            }

            if (isFind == true)
            {
                byte[] bytes = File.ReadAllBytes(photoPath);

                com.telveza.mars.FacebookFunction.PostPhoto("ZENROTOR", bytes, string.Empty);
            }
            else
            {
                Log.Error("image(" + photoPath + ") isn't exists.");
            }

            // finishCb runs whether or not the photo was posted, so the Facebook button always
            // ends by closing the panel.
            if (finishCb != null)
            {
                finishCb();
            }
        }

        /// <summary>
        /// Called once per second by InvokeRepeating. With WaitAutoCloseTime 3, the immediate first
        /// call leaves 2 and shows it, the next leaves 1, and the third reaches 0 and closes, about
        /// two seconds after End. A starting value of 0 or less closes on the first call.
        /// </summary>
        private void AutoClose()
        {
            WaitAutoCloseTime -= 1f;
            if (WaitAutoCloseTime <= 0f)
            {
                if (IsInvoking("AutoClose"))
                {
                    // The repeat is cancelled before the callback and close, so the countdown
                    // cannot fire again after the panel is hidden.
                    CancelInvoke("AutoClose");
                }
                if (AutoCloseCb != null) { AutoCloseCb(); AutoCloseCb = null; }
                SetActive(false);
            }
            else
            {
                // The remaining seconds are formatted into the string DefString returns for this
                // id. The label is enabled here even when posting is off.
                SetInfo(true, string.Format(DefString.GetString(3506), WaitAutoCloseTime));
            }
        }

    }
}
