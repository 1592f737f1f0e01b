/*
 * Shows the scatter count while free play is in progress. Play activates the object. At Begin, a
 * listener is registered so the count label refreshes from FreePlay.count whenever the
 * scatter-number event fires. At End, endCallBack fires but the object stays visible. Only the raw
 * state 256 removes the listener and hides the object.
 */
using UnityEngine;
using Game.Project.Player;
using Game.Project;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Gui.Panel;

namespace Game.Gui.Animation
{
	/// <summary> Scatter 开始动画表现之后，开始Idle状态
/// 之前：出现在（5 , 9）位置 Scatter图标
/// 之后：Idle播放 Scatter图标累加的圈数
	/// </summary>
	public class slot1_award_scatter_in : MonoBehaviour
	{
		[SerializeField]
		private UILabel _countLabel;

		[SerializeField]
		private int _debugCount;

		private int _currentState;

		public stateCallback startCallback;
		public stateCallback endCallBack;


		
		public void Play()
		{	

			gameObject.SetActive(true);
		}

		/// <summary>
		/// Matches the event listener signature; the argument is ignored.
		/// </summary>
		void OnUpdateScatterCountEvent(object notuse = null)
		{
			OnSetScatterCount();
		}

		public void OnSetScatterCount()
		{
			if (_countLabel == null)
			{
				
				return;
			}
			int countNumber = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().FreePlay.count;

			// "{0:00}" pads to at least two digits: 7 shows as "07", 12 as "12" and 123 as "123".
			_countLabel.text = string.Format("{0:00}", countNumber);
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
					
					OnAnimationBegin();
					if (startCallback != null)
					{
						this.startCallback();
						this.startCallback = null;
					}
				}
				break;
			case AnimationState.End:
				{
					OnAnimationKeeping();
					
					if (endCallBack != null)
					{
						this.endCallBack();
						this.endCallBack = null;
					}
				}
				break;
			// 256 has no named member here, but it is the only state that unregisters the listener
			// and hides the object.
			case (AnimationState)256:
				{
					OnAnimationEnd();
					
				}
				break;
			}
		}

		private void OnAnimationBegin()
		{
			// The HasListener check keeps a repeated Begin from registering the same handler twice
			// and refreshing the count twice per event.
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener((int)Slot1Event.QTE_UPDATE_SCATTER_NUM, OnUpdateScatterCountEvent) == false)
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener((int)Slot1Event.QTE_UPDATE_SCATTER_NUM, OnUpdateScatterCountEvent);
			}
	
		}
		private void OnAnimationKeeping() 
		{

		}
		
		private void OnAnimationEnd()
		{
			// Removing the listener before hiding stops events from updating a label that is no
			// longer shown.
			SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener((int)Slot1Event.QTE_UPDATE_SCATTER_NUM, OnUpdateScatterCountEvent);
			gameObject.SetActive(false);
		}
	}
}
