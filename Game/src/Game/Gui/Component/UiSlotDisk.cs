/*
 * Runs one slot reel: a scroll view of picture sprites that scrolls repeatedly and then stops
 * centered on a target picture. Init fills the cells and disables centering. RepeatScroll scrolls
 * by _scrollRange every PerScrollSecond. StopRepeatScroll cancels that scrolling and enables
 * UICenterOnChild, whose callbacks change the centered sprite to TargetPicId and report Index
 * through StopScrollDone. ScrollMode tracks the phase and returns to Init when centering finishes,
 * which allows another cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {
    public class UiSlotDisk : MonoBehaviour {
        public enum ScrollModeType {
            Init,
            RepeatScroll,
            StopRepeatScroll
        }

        ///
        /// private
        ///

        [SerializeField]
        UjScrollView _diskScrollView;
        [SerializeField]
        UICenterOnChild _centerOnChild;
        [SerializeField]
        UISprite _picBg;
        [SerializeField]
        Color _picBgLightColor;
        [SerializeField]
        string _picSpritePrefixWord;
        [SerializeField]
        private float _scrollRange = 1;
        [SerializeField]
        private float _scrollDuration = 0.1f;


        int _targetPicId;
        List<int> _showPicIds;

        void Scroll() {
            _diskScrollView.Scroll(_scrollRange);
        }

        ///
        /// public
        ///

        public int Index {
            get;
            set;
        }

        /// <summary>
        /// Creates an empty list on first read when none is set.
        /// </summary>
        public List<int> ShowPicIds {
            get {
                _showPicIds = _showPicIds ?? new List<int>();
                return _showPicIds;
            }
            set {
                _showPicIds = value;
            }
        }

        public int TargetPicId {
            get {
                // An unset id of 0 reads as 1, and that value is stored, so later reads also
                // return 1.
                _targetPicId = (_targetPicId == 0) ? 1 : _targetPicId;
                return _targetPicId;
            }
            set {
                _targetPicId = value;
            }
        }

        public ScrollModeType ScrollMode {
            get;
            set;
        }

        public Action<int> StopScrollDone {
            get;
            set;
        }

        /// <summary>
        /// Interval between scroll steps. With the defaults it is 0.1 / 1 = 0.1 s, and a range of 2
        /// with the same duration gives 0.05 s.
        /// </summary>
        public float PerScrollSecond {
            get {
                return _scrollDuration / _scrollRange;
            }
        }

        public void Init() {
            ScrollMode = ScrollModeType.Init;
            _diskScrollView.enabled = true;
            _diskScrollView.Reposition(null);
            // Each cell is named prefix plus id. When the callback runs while ScrollMode is Init,
            // every cell uses TargetPicId; otherwise it uses ShowPicIds[index]. For example,
            // prefix pic with TargetPicId 3 gives pic3.
            _diskScrollView.SetContent<UISprite>(_showPicIds.Count, (obj, index) => {
                int picId = (ScrollMode == ScrollModeType.Init) ? TargetPicId : ShowPicIds[index];
                obj.spriteName = String.Format("{0}{1}", _picSpritePrefixWord, picId);
            });
            // Detaches centering from the scroll view, recenters once, then disables the centering
            // component so it does not pull the reel while it scrolls.
            _diskScrollView.centerOnChild = null;
            _centerOnChild.Recenter();
            _centerOnChild.enabled = false;
        }

        public void RepeatScroll() {
            // Prevents a second InvokeRepeating from stacking another Scroll call on the same
            // interval.
            if (ScrollMode == ScrollModeType.RepeatScroll) {
                return;
            }

            ScrollMode = ScrollModeType.RepeatScroll;
            _diskScrollView.enabled = true;
            _centerOnChild.enabled = false;
            // The first Scroll runs immediately because the delay is 0, then it repeats every
            // PerScrollSecond.
            InvokeRepeating("Scroll", 0, PerScrollSecond);
        }

        public void StopRepeatScroll() {
            if (ScrollMode == ScrollModeType.StopRepeatScroll) {
                return;
            }

            ScrollMode = ScrollModeType.StopRepeatScroll;
            EndRepeatScroll();
        }

        void EndRepeatScroll() {
            CancelInvoke("Scroll");
            // Whichever cell ends up centered is renamed to TargetPicId, so the reel shows the
            // target however far it scrolled.
            _centerOnChild.onCenter = centeredObject => {
                var picSprite = centeredObject.GetComponent<UISprite>();
                picSprite.spriteName = String.Format("{0}{1}", _picSpritePrefixWord, TargetPicId);
            };
            _centerOnChild.onFinished = () => {
                if (StopScrollDone != null) {
                    StopScrollDone(Index);
                    // Cleared after firing, so the caller must assign StopScrollDone again before
                    // each stop.
                    StopScrollDone = null;
                }
                // Returning to Init keeps the next RepeatScroll from being blocked by its guard.
                ScrollMode = ScrollModeType.Init;
            };
            // Enabling the component starts the centering, which leads to onCenter and then
            // onFinished.
            _centerOnChild.enabled = true;
        }

        public void SetPicBgLight(bool enabled) {
            if (_picBg == null) {
                Log.Warn("_picBg is null.");
                return;
            }
            _picBg.color = (enabled) ? _picBgLightColor : Color.white;
        }

        public void SetCenterPicEffect(bool enabled) {
            GameObject picObj = _centerOnChild.centeredObject;
            // Resets the scale first, so both turning the effect on and turning it off start from
            // size 1.
            picObj.transform.localScale = Vector3.one;
            if (enabled) {
                _diskScrollView.enabled = false;
                // Reuses an existing TweenScale on the picture if there is one. It pulses between
                // scale 1 and 1.1 over 0.5 s in ping-pong while the scroll view is disabled.
                var pingPong = NGUITools.AddMissingComponent<TweenScale>(picObj);
                pingPong.from = Vector3.one;
                pingPong.to = Vector3.one * 1.1f;
                pingPong.duration = 0.5f;
                pingPong.tweenGroup = 2;
                pingPong.style = UITweener.Style.PingPong;
                pingPong.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
                pingPong.Play(true);
            } else {
                // Disabling the tween stops the pulse, and because the scale was already reset to
                // 1, the picture stays at normal size before scrolling is re-enabled.
                var pingPong = picObj.GetComponent<TweenScale>();
                if (pingPong != null) {
                    pingPong.enabled = false;
                }
                _diskScrollView.enabled = true;
            }
        }
    }
}
