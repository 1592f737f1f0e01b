/*
 * Shows the mega win overlay in two variants chosen by AwardType. Play activates the object and
 * starts a coroutine. The coroutine waits until the award text atlas is ready, then sets the text
 * sprite: the free-win text for ITEM, the mega-win text otherwise. OnScrollMoney counts up to the
 * spin's total win. OnState fires one-shot callbacks at Begin, at Frame100 (fbCallBack) and at
 * End. End and Stop both stop the coroutine and hide the object.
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
	public class slot1_award_megawin : MonoBehaviour
	{
		[SerializeField]
		private int _currentState;
		[SerializeField]
		private UILabel _moneyLabel;

		[SerializeField]
		private UISprite _award_txt;
		/// <summary>
		/// Read when the coroutine finishes, not when Play is called, so a value set just after
		/// Play still applies while the atlas is loading.
		/// </summary>
		private MegaWinAwardType awardType;

		public stateCallback startCallback;
		public stateCallback endCallBack;
		public stateCallback fbCallBack;

		public MegaWinAwardType AwardType { get { return awardType; } set {  awardType = value; } }

		public enum MegaWinAwardType
		{
			NORMAL,
			ITEM
		}

		public void Play()
		{
			if (this.isActiveAndEnabled)
				return;

			gameObject.SetActive(true);

			// MakePixelPerfect resizes the sprite to the native size of the newly chosen sprite
			// name.
			Action finishWaitCal = () => {
				if (_award_txt != null)
				{
					if (awardType == MegaWinAwardType.ITEM)
						_award_txt.spriteName = "txt_free_win";
					else
						_award_txt.spriteName = "txt_mega_win";
					_award_txt.MakePixelPerfect();
				}
			};

			StartCoroutine(WaitAwardTxtAtlasDone(finishWaitCal));
		}
		
		public void Stop()
		{
			// Stopping the coroutine first keeps the text sprite from being changed after the
			// overlay is dismissed.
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
			// Scrolls to the whole winMoney, not one line's reward, over a fixed two seconds.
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
					// fbCallBack is cleared after its single call, so a repeated Frame100 event
					// does nothing.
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

		private void OnAnimationEnd()
		{
			StopAllCoroutines();
			gameObject.SetActive(false);
		}

		private System.Collections.IEnumerator WaitAwardTxtAtlasDone(Action finishCb)
		{
			// A missing _award_txt or AssignAtlasCtrl yields null here, and the predicate then
			// treats the atlas as ready.
			AssignAtlasCtrl awardTxtAtlasCtrl = _award_txt != null ? _award_txt.GetComponent<AssignAtlasCtrl>() : null;
			Func<bool> isAtlasSetted = () => {
				if (GameRuntime.LoadFromAbd && awardTxtAtlasCtrl != null)
					return awardTxtAtlasCtrl.Setted;
				return true;
			};
			// WaitUntil checks the predicate each frame. It passes at once when not loading from
			// bundles; otherwise it waits until the controller reports Setted.
			yield return new WaitUntil(isAtlasSetted);
			finishCb();
		}
	}
}
