/*
 * Plays the jackpot win animation. Play sets the sprite to one of two jackpot texts and activates
 * the object. Events in the animation then call OnScrollMoney, the audio methods and OnState.
 * OnState fires three one-shot callbacks: start at Begin, screenshot at Frame100, and end at End,
 * where the label is reset and the object hidden.
 */
using UnityEngine;
using Game.Project.Player;
using Game.Project;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Gui.Panel;
using Game.Core.Gui;
using Game.Core.Gui.Component;

namespace Game.Gui.Animation
{
	public class slot1_award_jp : MonoBehaviour
	{
		private const string JP_ANI_JP1 = "txt_jp1";
		private const string JP_ANI_JP2 = "txt_jp2";
		
		[SerializeField]
		private UILabel _jpMoneyLabel;
		[SerializeField]
		private UISprite _jpSprite;
		[SerializeField]
		private int _currentState;

		public stateCallback startCallback;
		public stateCallback endCallBack;
		public stateCallback screenshotCallback;

		public void Play(PanelSlot1Play.JACKPOT_ANI_TYPE type)
		{
			// Ignored while already playing; only OnAnimationEnd deactivates the object so Play
			// can run again.
			if (this.isActiveAndEnabled)
				return;
			// A type other than Jp1 or Jp2 leaves the sprite name unchanged, but the object is
			// still activated below.
			switch (type)
			{
			case PanelSlot1Play.JACKPOT_ANI_TYPE.Jp1:
				{
					// Keeps AssignAtlasCtrl's usingSprite the same as spriteName when that
					// component is present.
					if (_jpSprite.GetComponent<AssignAtlasCtrl>() != null)
						_jpSprite.GetComponent<AssignAtlasCtrl>().usingSprite = JP_ANI_JP1;
					_jpSprite.spriteName = JP_ANI_JP1;
				}
				break;
			case PanelSlot1Play.JACKPOT_ANI_TYPE.Jp2:
				{
					if (_jpSprite.GetComponent<AssignAtlasCtrl>() != null)
						_jpSprite.GetComponent<AssignAtlasCtrl>().usingSprite = JP_ANI_JP2;
					_jpSprite.spriteName = JP_ANI_JP2;
				}
				break;
			}
			gameObject.SetActive(true);
		}
		public void OnScrollMoney(float duration)
		{
			if (_jpMoneyLabel == null)
			{

				return;
			}
			
			_jpMoneyLabel.text = "0";

			// Same 1-based main-line lookup as the line award: a mainLine of 1 reads
			// lineReward[0].
			int num = PanelSlot1Play.diskData.mainLine - 1;
			double end = System.Convert.ToDouble(PanelSlot1Play.diskData.lineReward[num]);
			this._jpMoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(end, (double)duration);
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
			// Frame100 fires screenshotCallback once, partway through the animation, before End.
			case AnimationState.Frame100:
				{
					if (screenshotCallback != null)
					{
						this.screenshotCallback();
						this.screenshotCallback = null;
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
			// Clears the label before hiding, so the next scroll starts from "0".
			this._jpMoneyLabel.text = "0";
			gameObject.SetActive(false);
		}
	}
}
