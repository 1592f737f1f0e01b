/*
 * Plays the award animation for one winning line, picked by symbol type. Play chooses an atlas
 * name for the type, activates the object and asks AssignAtlasCtrl to load that atlas. When the
 * load succeeds, the callback restarts the sprite animation. Events in the animation then call
 * OnScrollMoney, the audio methods and OnState. OnState fires the start and end callbacks once
 * each, and at End it resets the label and hides the object. Stop ends the sequence early in the
 * same way as End.
 */
using UnityEngine;
using Game.Core.Gui.Component;
using Game.Project;
using Game.Project.Player;
using Game.Core.Scene;
using Game.Gui.Panel;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Core.Gui;

namespace Game.Gui.Animation
{
	public class slot1_award_item : MonoBehaviour
	{
		/// <summary>
		/// Nine atlas names, one per symbol case in Play; each is used both as data.atlasName and,
		/// when loading from bundles, as ctrl.usingAtlas.
		/// </summary>
		private const string AWARD_ANI_5 = "slot1_award_ani_5";
		private const string AWARD_ANI_6 = "slot1_award_ani_6";
		private const string AWARD_ANI_7 = "slot1_award_ani_7";
		private const string AWARD_ANI_8 = "slot1_award_ani_8";
		private const string AWARD_ANI_9 = "slot1_award_ani_9";
		private const string AWARD_ANI_A = "slot1_award_ani_a";
		private const string AWARD_ANI_J = "slot1_award_ani_j";
		private const string AWARD_ANI_Q = "slot1_award_ani_q";
		private const string AWARD_ANI_K = "slot1_award_ani_k";

		[SerializeField]
		private long _debugWinMoney;
		[SerializeField]
		private UILabel _winMoneyLabel;
		[SerializeField]
		private UISprite _awardSprite;
		/// <summary>
		/// Last raw state value reported by the animation through OnState; read back through State.
		/// </summary>
		[SerializeField]
		private int _currentState;

		/// <summary>
		/// Both callbacks are one-shot: each is invoked once and then set to null, so a caller must
		/// assign them again before every Play.
		/// </summary>
		public stateCallback startCallback;
		public stateCallback endCallBack;

		public void Play(PanelSlot1Play.AWARD_ANI_TYPE type, int lineNo)
		{
			// An active, enabled object means a play is already running, so a second call is
			// ignored rather than restarting; Stop or the End state must deactivate it first.
			if (this.isActiveAndEnabled)
				return;
			var ani = _awardSprite.GetComponent<UISpriteAnimation>();
			var ctrl = _awardSprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
			var data = new AssignAtlasData();
			// When loading from bundles, the path is the atlas root alone; otherwise it is the
			// root plus the slot1/ingame folders.
			if (GameRuntime.LoadFromAbd)
			{
				data.path = GuiPathDefine.ATLASROOT;
			}
			else
			{
				data.path = string.Format("{0}/{1}/{2}", GuiPathDefine.ATLASROOT, "slot1", "ingame");
			}
			switch (type)
			{
			case PanelSlot1Play.AWARD_ANI_TYPE.FIVE:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_5;
					data.atlasName = AWARD_ANI_5;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.SIX:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_6;
					data.atlasName = AWARD_ANI_6;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.SEVEN:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_7;
					data.atlasName = AWARD_ANI_7;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.EIGHT:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_8;
					data.atlasName = AWARD_ANI_8;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.NINE:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_9;
					data.atlasName = AWARD_ANI_9;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.A:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_A;
					data.atlasName = AWARD_ANI_A;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.J:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_J;
					data.atlasName = AWARD_ANI_J;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.Q:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_Q;
					data.atlasName = AWARD_ANI_Q;
				}
				break;
			case PanelSlot1Play.AWARD_ANI_TYPE.K:
				{
					if (GameRuntime.LoadFromAbd)
						ctrl.usingAtlas = AWARD_ANI_K;
					data.atlasName = AWARD_ANI_K;
				}
				break;
			default:
				// An unknown type returns before the object is activated, so nothing shows and the
				// callbacks stay assigned.
				return;
			}
			// The animation restarts from its first frame only on a successful load; if the load
			// fails, it is never started.
			data.cb = delegate(bool success, System.Object[] args)
			{
				if (success)
				{
					ani.ResetToBeginning();
					ani.Play();
				}
			};
			gameObject.SetActive(true);
			ctrl.SetAtlas(data);
		}

		/// <summary>
		/// Runs the same cleanup as the End state and fires endCallBack once; startCallback is left
		/// as it is.
		/// </summary>
		public void Stop()
		{
			OnAnimationEnd();

			if (endCallBack != null)
			{
				this.endCallBack();
				this.endCallBack = null;
			}
		}
		
		public void OnScrollMoney(float duration)
		{
			if (_winMoneyLabel == null)
			{
				return;
			}
			// mainLine is treated as 1-based: a mainLine of 3 reads lineReward[2]. The label then
			// scrolls up to that reward over duration seconds.
			int num = PanelSlot1Play.diskData.mainLine - 1;
			int num2 = PanelSlot1Play.diskData.lineReward[num];
			double end = System.Convert.ToDouble(num2);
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

		/// <summary>
		/// The int is cast to AnimationState; only Begin and End act, and any other value is just
		/// recorded.
		/// </summary>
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

		public int State
		{
			get { return _currentState; }
		}

		private void OnAnimationEnd()
		{
			// Resetting the label to "0" and deactivating the object lets the next Play pass its
			// active check and start the count from zero.
			this._winMoneyLabel.text = "0";
			gameObject.SetActive(false);
		}
	}

}
