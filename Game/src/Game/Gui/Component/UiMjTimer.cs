/*
 * Runs a sprite-based countdown. SetTimer stores the start count and shows its digit, and
 * SetTimeUpCb stores a callback. Play starts the Counter coroutine, which swaps the digit sprite
 * once per perSecond and plays the move-in, per-tick and move-out tween groups. At the end it
 * calls the callback through TimeUp, which then zeroes the count and drops the callback, so each
 * countdown needs SetTimer and SetTimeUpCb again.
 */
using UnityEngine;
using System.Collections;

namespace Game.Gui.Component
{
	public class UiMjTimer : MonoBehaviour
	{
		public UIPlayTween moveInOutPlayTween;
		public TweenScale numTweenScale;
		public string numSpritePrefixWord;
		public UISprite coutDownNum;
		public float perSecond = 1.0f;

		private int _timerCount;
		private int _timerCurrentCount;
		private System.Action _timeUpCb;
		private bool _playSound;

		public void Reset()
		{
			SetTimer( 0 );
			SetTimeUpCb( null );
			moveInOutPlayTween.tweenTarget.SetActive( false );
		}

		public void SetTimeUpCb( System.Action timeUpCb )
		{
			_timeUpCb = timeUpCb;
		}

		public void SetTimer( int timer )
		{
			_timerCount = timer;
			_timerCurrentCount = _timerCount;
			coutDownNum.spriteName = numSpritePrefixWord + _timerCurrentCount;
		}

		public void SetPlaySound( bool playSound )
		{
			_playSound = playSound;
		}

		/// <summary>
		/// Returns on a count of zero or less. StopAllCoroutines makes a second Play restart from
		/// the full count rather than run two countdowns at once.
		/// </summary>
		public void Play()
		{
			if( _timerCount <= 0 )
				return;

			StopAllCoroutines();

			moveInOutPlayTween.tweenTarget.SetActive( true );
			
			if( !isActiveAndEnabled )
				return;

			StartCoroutine( Counter() );
		}

		/// <summary>
		/// With a count of 5 the digits shown are 5, 4, 3, 2, 1, each held for perSecond. The 5
		/// uses the move-in tween and the rest use the update tween; with sound on, the click plays
		/// for 3, 2 and 1.
		/// </summary>
		public IEnumerator Counter()
		{
			var count = 0;
			while( count < _timerCurrentCount )
			{
				coutDownNum.spriteName = numSpritePrefixWord + ( _timerCurrentCount - count );
				if( count == 0 )
					MoveIn();
				else
				{
					if( _playSound && _timerCurrentCount - count <= 3 )
						Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

					UpdateTimer();
				}
				yield return new WaitForSeconds( perSecond );
				++count;
			}

			MoveOut();

			TimeUp();
		}

		private void MoveIn()
		{
			moveInOutPlayTween.tweenGroup = 0;
			moveInOutPlayTween.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
			EventDelegate.Add( moveInOutPlayTween.onFinished, delegate()
			{
			}, true );
			moveInOutPlayTween.Play( true );
		}

		private void UpdateTimer()
		{
			moveInOutPlayTween.tweenGroup = 2;
			EventDelegate.Add( moveInOutPlayTween.onFinished, delegate()
			{
			}, true );
			moveInOutPlayTween.Play( true );
		}

		private void MoveOut()
		{
			moveInOutPlayTween.tweenGroup = 1;
			moveInOutPlayTween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
			moveInOutPlayTween.Play( true );
		}

		private void TimeUp()
		{
			if( null != _timeUpCb )
				_timeUpCb();

			MoveOut();

			SetTimer( 0 );
			SetTimeUpCb( null );
		}
	}
}
