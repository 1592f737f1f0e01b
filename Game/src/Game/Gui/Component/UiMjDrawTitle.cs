/*
 * Plays a title through a chain of UIPlayTween groups. Play starts group 0, and when it finishes,
 * group 2 and then group 1 are started back to back. The finish handler is swapped before group 1
 * starts, so the next finish runs the callback from SetShowDoneCb. That callback then clears
 * itself and must be set again before each Play. Play activates only the tween's object, not this
 * component's object that Reset hides.
 */
using System;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {
    /// <summary>
    /// mahjong 摸牌標題.
    /// </summary>
    public class UiMjDrawTitle : MonoBehaviour {

        public UIPlayTween playTween;

        System.Action _showDoneCb; // 顯示完畢(Animation Event)

        public void Reset() {
            this.gameObject.SetActive(false);
        }

        public void SetShowDoneCb(System.Action showDoneCb) {
            _showDoneCb = showDoneCb;
        }

        public void Play() {
            if (playTween == null) {
                Log.Warn("playTween is not exist.");
                return;
            }

            if (!playTween.gameObject.activeSelf) {
                playTween.gameObject.SetActive(true);
            }

            EventDelegate.Set(playTween.onFinished, () => {

                playTween.tweenGroup = 2;
                playTween.Play(true);

                // Replaces the first handler, so that finishing the later groups does not restart
                // the chain.
                EventDelegate.Set(playTween.onFinished, () => {

                    if (_showDoneCb != null) {
                        _showDoneCb();
                        _showDoneCb = null;
                    }
                });

                playTween.tweenGroup = 1;
                playTween.Play(true);

            });

            playTween.tweenGroup = 0;
            playTween.Play(true);
        }
    }
    
}
