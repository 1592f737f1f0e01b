/*
 * Drives a UI slot's bonus-level display: the slot starts hidden, can play a one-shot opening
 * effect, and fades in one background per level. Reset at wake-up deactivates the effect, the
 * animation and the slot itself, and ShowOpenEffect reactivates all three. Owners set Level before
 * Show, and are notified through the three callbacks.
 */
using System;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiSlotBonusLevel : MonoBehaviour
    {
        /// <summary>
        /// Raised from OnEnable each time the slot becomes active; null means no listener.
        /// </summary>
        public Action EnableCb { get; set; }

        public Action DisbleCb { get; set; }

        public Action OpenEffectDoneCb { get; set; }

        public int Level { get; set; }

        [SerializeField] private UIPlayTween _effOpen;
        [SerializeField] private UISpriteAnimation _openAni;
        [SerializeField] private System.Collections.Generic.List<TweenAlpha> _levelbkTweenAlpha;

        private void Awake()
        {
            Reset();
        }

        private void OnEnable()
        {
            if (EnableCb != null)
            {
                EnableCb.Invoke();
            }
        }

        private void OnDisable()
        {
            if (DisbleCb != null)
            {
                DisbleCb.Invoke();
            }
        }

        public void Reset()
        {
            _effOpen.gameObject.SetActive(false);
            _openAni.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        public void ShowOpenEffect()
        {
            if ( _effOpen == null || _openAni == null)
            {
                return;
            }

            if (gameObject.activeSelf != true)
            {
                gameObject.SetActive(true);
            }

            if (_effOpen.gameObject.activeSelf != true)
            {
                _effOpen.gameObject.SetActive(true);
            }

            if (_openAni.gameObject.activeSelf != true)
            {
                _openAni.gameObject.SetActive(true);
            }

            _openAni.ResetToBeginning();
            _openAni.Play();

            // Plays only the tweens tagged with group 3, and the tween player disables its target
            // once the forward play ends.
            _effOpen.tweenGroup = 3;
            _effOpen.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            // When the effect finishes, the sprite animation is hidden before the owner is told.
            EventDelegate.Add(_effOpen.onFinished, () => 
                {
                    _openAni.gameObject.SetActive(false);
                    if (OpenEffectDoneCb != null)
                    {
                        OpenEffectDoneCb.Invoke();
                    }
                });
            _effOpen.Play(true);
        }

        public void Show()
        {
            // Fades in the first Level backgrounds, capped at the list length: with Level 5 and
            // three entries, indices 0 to 2 play and the loop stops at i = 3. Null entries are
            // skipped.
            for (var i = 0; i < Level; ++i)
            {
                if (i + 1 > _levelbkTweenAlpha.Count)
                {
                    break;
                }

                if (_levelbkTweenAlpha[i] == null)
                {
                    continue;
                }

                _levelbkTweenAlpha[i].Play(true);
            }
        }

        public void Hide()
        {
            // Reverses every background fade, whatever Level is.
            for (var i = 0; i < _levelbkTweenAlpha.Count; ++i)
            {
                if (_levelbkTweenAlpha[i] == null)
                {
                    continue;
                }

                _levelbkTweenAlpha[i].Play(false);
            }
        }
    }
}
