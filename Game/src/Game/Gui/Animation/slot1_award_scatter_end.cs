/*
 * Plays the end-of-free-play summary. Play only activates the object; there is no active check,
 * unlike the other award animations. At Begin the labels are cleared. OnScrollMoney counts up to
 * FreePlay.winMoney. At Frame100 the sequence ends early when that amount is 0. Either end path
 * hides the object, zeroes the shared FreePlay.winMoney and fires endCallBack once.
 */
using UnityEngine;
using Game.Project.Player;
using Game.Project;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Gui.Panel;

namespace Game.Gui.Animation
{
	public class slot1_award_scatter_end : MonoBehaviour
	{
		[SerializeField]
		private UILabel _countLabel;
		[SerializeField]
		private UILabel _winMoneyLabel;

		private int _currentState;

		public stateCallback startCallback;
		public stateCallback endCallBack;
		
		public void Play()
		{	
			gameObject.SetActive(true);
		}
		
		public void OnSetScatterCount()
		{
			// Only _countLabel is checked for null, but _winMoneyLabel is also written below, so
			// both must be assigned.
			if (_countLabel == null)
			{
				
				return;
			}
			_countLabel.text = string.Empty;
			_winMoneyLabel.text = string.Empty;
		}

		public void OnScrollMoney(float duration)
		{
			if (this._winMoneyLabel == null)
			{
				return;
			}
			_winMoneyLabel.text = "0";
			// The amount comes from the shared free-play data, not from the spin's diskData used
			// by the other award animations.
			double end = System.Convert.ToDouble(Game.Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney);
			this._winMoneyLabel.gameObject.GetAddComponent<TurnScrollValue>().PlayScrollValue(end, (double)duration);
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
					OnSetScatterCount();
					if (startCallback != null)
					{
						this.startCallback();
						this.startCallback = null;
					}
				}
				break;
			case AnimationState.Frame100:
				{
					//数字特效好了
					TitanUtil.Log.Debug("{0}",Game.Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney);
					if (Game.Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney == 0 ) //针对的非scatter触发的free，这时候本身指定会为0，因此特效会一直停在这一帧
					{
						// endCallBack is nulled after use, so it is not invoked a second time if
						// an End state arrives later.
						OnAnimationEnd();
						
						if (endCallBack != null)
						{
							this.endCallBack();
							this.endCallBack = null;
						}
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
			// Zeroing FreePlay.winMoney here means any later read of it, including the Frame100
			// check, sees 0 until new free-play data sets it again.
			gameObject.SetActive(false);
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FreePlay.winMoney = 0;
			this._winMoneyLabel.text = "0";
		}
	}
}
