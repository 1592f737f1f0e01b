/*
 * Shows a bonus overlay whose two sprites both display the image chosen by the bonus type passed
 * to Play. Afterwards OnState takes over: state 0 runs startCallback once, and state 255 hides the
 * object and then runs endCallBack once. Both callbacks are set to null after use, so they must be
 * reassigned for each play. The audio methods forward sound requests to SceneGlobal.
 */
using UnityEngine;
using Game.Gui.Animation;
using Game.Gui.Panel;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Scene;

namespace Game.Gui.Animation
{
    public class slot1_award_bonus : MonoBehaviour
    {
        /// <summary>
        /// These are the sprite names applied to both sprites; which one is used depends on the
        /// bonus type.
        /// </summary>
        const string BONUS_ANI_1 = "award_bonus1";
        const string BONUS_ANI_2 = "award_bonus2";

        [SerializeField]
        private int _currentState;
        [SerializeField]
        private UISprite _bonusSprite1;
        [SerializeField]
        private UISprite _bonusSprite2;


        public stateCallback startCallback;
        public stateCallback endCallBack;

        public void Play(PanelSlot1Play.BONUS_ANI_TYPE type)
        {
            // Returns while the overlay is showing, so the sprites are not swapped mid-animation.
            if (isActiveAndEnabled)
            {
                return;
            }

            // A type that matches neither case leaves both sprites unchanged, but the object is
            // still shown.
            switch (type)
            {
                case PanelSlot1Play.BONUS_ANI_TYPE.bouns1:
                    // Both sprite fields must be assigned, because a null one throws here. When
                    // AssignAtlasCtrl is present, its usingSprite is kept equal to the sprite name
                    // set below.
                    if (this._bonusSprite1.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        this._bonusSprite1.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>().usingSprite = BONUS_ANI_1;
                    }
                    if (this._bonusSprite2.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        this._bonusSprite2.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>().usingSprite = BONUS_ANI_1;
                    }
                    _bonusSprite1.spriteName = BONUS_ANI_1;
                    _bonusSprite2.spriteName = BONUS_ANI_1;
                    break;
                case PanelSlot1Play.BONUS_ANI_TYPE.bonus2:
                    if (this._bonusSprite1.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>() != null)
                    { 
                        this._bonusSprite1.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>().usingSprite = BONUS_ANI_2;
                    }
                    if (this._bonusSprite2.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>() != null)
                    {
                        this._bonusSprite2.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>().usingSprite = BONUS_ANI_2;
                    }
                    _bonusSprite1.spriteName = BONUS_ANI_2;
                    _bonusSprite2.spriteName = BONUS_ANI_2;
                    break;
            }
            // Activation comes after the names are set, so the first visible frame already shows
            // the chosen image.
            this.gameObject.SetActive(true);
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
        public void OnState(int state)
        {
            this._currentState = state;
            // Values other than 0 and 255 are only stored.
            switch (this._currentState)
            {
                case 0:
                    if (this.startCallback != null)
                    {
                        this.startCallback();
                        this.startCallback = null;
                    }
                    break;
                case 255:
                    // Hiding comes before endCallBack, so the object is inactive during the
                    // callback and a Play made from there is accepted.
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
            // No coroutine is started by this class, so deactivation alone ends the overlay.
            this.gameObject.SetActive(false);
        }
    }
}
