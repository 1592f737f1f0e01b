/*
 * Shows the flower-replacement title. Play activates the object and fires the Animator trigger
 * "Play"; the clip's animation event calls AnimationDone, which runs the callback from
 * SetShowDoneCb and hides the object. The callback is kept for later plays unless it is replaced.
 */
using System;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {
    /// <summary>
    /// 補花.
    /// </summary>
    public class UiMjFillFlowerTitle : MonoBehaviour {

        public Animator anim;

        System.Action _showDoneCb; // 顯示完畢(Animation Event)

        public void Reset() {
            this.gameObject.SetActive(false);
        }

        public void SetShowDoneCb(System.Action showDoneCb) {
            _showDoneCb = showDoneCb;
        }

        public void Play() {
            if (anim == null) {
                Log.Warn("anim is not exist.");
                return;
            }
            this.gameObject.SetActive(true);
            anim.SetTrigger("Play");
        }

        public void AnimationDone() {
            if (_showDoneCb != null) {
                _showDoneCb();
            }
            Reset();
        }
    }
}
