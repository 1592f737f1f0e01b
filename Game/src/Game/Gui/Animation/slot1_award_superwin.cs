/*
 * Shows the super win overlay in two variants chosen by AwardType. Play activates the object and
 * starts a coroutine. The coroutine waits for the award text atlas, then sets the text sprite: the
 * free-win text for ITEM, the super-win text otherwise. OnScrollMoney counts up to the spin's
 * total win over two seconds. OnState fires one-shot callbacks at Begin, at Frame100 (fbCallBack)
 * and at End. End and Stop both stop the coroutine and hide the object.
 */
using System;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Core.Scene;
using Game.Gui.Panel;
using UnityEngine;

namespace Game.Gui.Animation
{
	public class slot1_award_superwin : MonoBehaviour
	{
		[SerializeField]
		private int _currentState;
		[SerializeField]
		private UILabel _moneyLabel;

		[SerializeField]
		private UISprite _award_txt;
		/// <summary>
		/// Checked only when the coroutine runs its finish action, so AwardType can still be
		/// changed while the atlas is loading.
		/// </summary>
		private SuperWinAwardType awardType;

		public stateCallback startCallback;
		public stateCallback endCallBack;
		public stateCallback fbCallBack;

		public SuperWinAwardType AwardType { get { return awardType; } set { awardType = value; } }

		public enum SuperWinAwardType
		{
			NORMAL,
			ITEM
		}

		public void Play()
		{
			// A second Play while the overlay is showing is ignored; Stop or the End state must
			// hide it first.
			if (this.isActiveAndEnabled)
				return;

			gameObject.SetActive(true);

			Action finishWaitCal = () => {
				if (_award_txt != null)
				{
					if (awardType == SuperWinAwardType.ITEM)
						_award_txt.spriteName = "txt_free_win";
					else
						_award_txt.spriteName = "txt_super_win";
					// MakePixelPerfect resizes the sprite to the native size of the chosen text
					// sprite.
					_award_txt.MakePixelPerfect();
				}
			};

			StartCoroutine(WaitAwardTxtAtlasDone(finishWaitCal));
		}
		
		public void Stop()
		{
			// Stops the atlas wait, so the text sprite is not set after the overlay has been
			// dismissed.
			StopAllCoroutines();
			gameObject.SetActive(false);

		}
		
		public void OnPlayAudio(string audioName)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound(audioName);
		}
		
		public void OnPlayLoopAudio(string audioName)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound(audioName,true);
		}
		
		public void OnStopAudio()
		{
			SingletonBase<SceneGlobal>.Instance.StopSound();
		}
		
		public void OnScrollMoney()
		{
			if (_moneyLabel == null)
			{
				return;
			}
			_moneyLabel.text = "0";
			double end = Convert.ToDouble(PanelSlot1Play.diskData.winMoney);
			// Uses the whole spin's winMoney and a fixed two-second scroll, the same as the mega
			// win.
			this._moneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue (end, 2);
		}

		public void OnState(int state)
		{
			_currentState = state;

			switch ((AnimationState)_currentState)
			{
			case AnimationState.Begin:
				{
					if (startCallback != null)
					{
						this.startCallback();
						this.startCallback = null;
					}
				}
				break;
			case AnimationState.Frame100:
				{
					if (fbCallBack != null)
					{
						fbCallBack();
						fbCallBack = null;
					}
				}
				break;
			case AnimationState.End:
				{
					OnAnimationEnd();

					if (endCallBack != null)
					{
						this.endCallBack();
						this.endCallBack = null;
					}
				}
				break;
			}
		}

		/// <summary>
		/// Shared by the End state only; Stop repeats the same two steps on its own.
		/// </summary>
		private void OnAnimationEnd()
		{
			StopAllCoroutines();
			gameObject.SetActive(false);
		}

		private System.Collections.IEnumerator WaitAwardTxtAtlasDone(Action finishCb)
		{
			// With no sprite or no AssignAtlasCtrl, the controller is null and the wait below ends
			// at once.
			AssignAtlasCtrl awardTxtAtlasCtrl = _award_txt != null ? _award_txt.GetComponent<AssignAtlasCtrl>() : null;
			Func<bool> isAtlasSetted = ()=> {
				if (GameRuntime.LoadFromAbd && awardTxtAtlasCtrl != null)
                    return awardTxtAtlasCtrl.Setted;
                return true;
			};
			// Polled each frame; the wait finishes when not loading from bundles, or when the
			// controller reports Setted.
			yield return new WaitUntil(isAtlasSetted);
			finishCb();
		}
	}
}
