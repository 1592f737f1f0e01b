/*
 * Shows a big-win overlay. Play activates the object, then waits until the text sprite's atlas is
 * ready before choosing the free-win or big-win text from AwardType. The audio methods,
 * OnScrollMoney and OnState are invoked afterwards. OnState runs startCallback at state 0 and
 * fbCallBack at state 100. At state 255 it hides the object and then runs endCallBack. Each
 * callback is set to null after it runs, so it must be assigned again before the next play.
 */
using UnityEngine;
using System.Collections;
using Game.Gui.Animation;
using Game.Gui.Panel;
using System;
using System.Collections.Generic;
using Game.Core.Gui.Component;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Scene;
using Game.Core.Extension;

namespace Game.Gui.Animation
{
    public class slot1_award_bigwin : MonoBehaviour
    {
        public enum BigWinAwardType
        {
            NORMAL,
            ITEM,
        }

        [SerializeField]
        private int _currentState;
        [SerializeField]
        private UILabel _moneyLabel;
        [SerializeField]
        private UISprite _award_txt;

        /// <summary>
        /// These are one-shot hooks: OnState sets each one to null right after invoking it.
        /// </summary>
        public stateCallback startCallback;
        public stateCallback endCallBack;
        public stateCallback fbCallBack;

        public BigWinAwardType AwardType { set; get; }

        public void Play()
        {
            // An overlay that is already showing is left alone, so a second Play neither restarts
            // it nor changes its text.
            if (isActiveAndEnabled)
            {
                return;
            }
            // The object is activated before the coroutine starts because Unity cannot start a
            // coroutine on an inactive GameObject.
            this.gameObject.SetActive(true);

            Action refreshAward_txt = () =>
            {
                if (null != _award_txt)
                {
                    if (BigWinAwardType.ITEM == AwardType)
                    {
                        _award_txt.spriteName = "txt_free_win";
                    }
                    else
                    {
                        _award_txt.spriteName = "txt_big_win";
                    }
                    // Resizes the sprite so its size follows the newly chosen image.
                    _award_txt.MakePixelPerfect();
                }
            };
            this.StartCoroutine(WaitAwardTxtAtlasDone(refreshAward_txt));
        }
        IEnumerator WaitAwardTxtAtlasDone(Action finishCb)
        {
            // If the sprite is missing or has no AssignAtlasCtrl, this is null and the predicate
            // below returns true.
            AssignAtlasCtrl awardTxtAtlasCtrl = _award_txt != null ? _award_txt.GetComponent<AssignAtlasCtrl>() : null;
            Func<bool> isAtlasSetted = () =>
            {
                // Only when GameRuntime.LoadFromAbd is set does the wait depend on the control's
                // Setted flag.
                if (GameRuntime.LoadFromAbd && awardTxtAtlasCtrl != null)
                    return awardTxtAtlasCtrl.Setted;
                else
                    return true;
            };

            yield return new WaitUntil(isAtlasSetted);
            finishCb();
        }
        public void Stop()
        {
            // Cancels a pending atlas wait so the text refresh cannot run after the object is
            // hidden.
            this.StopAllCoroutines();
            this.gameObject.SetActive(false);
        }


        public void OnPlayAudio(string audioName)
        {
            SceneGlobal.Instance.PlaySound(audioName);
        }
        public void OnPlayLoopAudio(string audioName)
        {
            SceneGlobal.Instance.PlaySound(audioName, true);
        }
        public void OnStopAudio()
        {
            SceneGlobal.Instance.StopSound();
        }

        public void OnScrollMoney()
        {
            if (this._moneyLabel == null)
            {
                return;
            }
            // The label is reset to 0 before the scroll is handed the new amount.
            this._moneyLabel.text = "0";
            // The amount is read from static PanelSlot1Play.diskData rather than passed to Play,
            // so it must hold the current win before this runs.
            double currentVal = Convert.ToDouble((object)PanelSlot1Play.diskData.winMoney);
            this._moneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(currentVal, 2.0);
        }

        public void OnState(int state)
        {
            this._currentState = state;
            // Values other than 0, 100 and 255 are only recorded.
            switch (this._currentState)
            {
                case 0:
                    if (this.startCallback != null)
                    {
                        this.startCallback();
                        this.startCallback = null;
                    }
                    break;
                case 100:
                    if (this.fbCallBack != null)
                    {
                        this.fbCallBack();
                        this.fbCallBack = null;
                    }
                    break;
                case 255:
                    // The object is hidden before endCallBack runs, so it is already inactive
                    // during the callback and a Play made from there is accepted.
                    this.OnAnimationEnd();
                    if (this.endCallBack != null)
                    {
                        this.endCallBack();
                        this.endCallBack = null;
                    }
                    break;
            }
        }

        private void OnAnimationEnd()
        {
            this.StopAllCoroutines();
            this.gameObject.SetActive(false);
        }
    }
}
