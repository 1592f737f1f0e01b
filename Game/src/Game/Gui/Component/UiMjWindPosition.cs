/*
 * Shows the wind sign for each of the four seats. SetWinds builds each sprite name, and Play
 * activates the object and chains tween group 0, then group 2, then a pause of showTimeRange
 * seconds, then group 1. After group 1 it calls the stored callback, and Reset deactivates the
 * object.
 */
using System.Collections;
using System;
using UnityEngine;

namespace  Game.Gui.Component
{
	public class UiMjWindPosition : MonoBehaviour
	{
		public string windSpritePrefixWord;
		public UISprite mainWindPos;
		public UISprite rightWindPos;
		public UISprite oppositeWindPos;
		public UISprite leftWindPos;
		public UIPlayTween playTween;
		public float showTimeRange = 0.5f;
		private Action _catchDoneCb;

		public void Reset()
		{
			gameObject.SetActive( false );
			mainWindPos.spriteName = null;
			rightWindPos.spriteName = null;
			oppositeWindPos.spriteName = null;
			leftWindPos.spriteName = null;
		}

		public void SetCatchDoneCb( Action catchDoneCb )
		{
			_catchDoneCb = catchDoneCb;
		}

		public void SetWinds( uint mainWindPos, uint rightWindPos, uint oppositeWindPos, uint leftWindPos )
		{
			this.mainWindPos.spriteName = GetWindSpriteName( mainWindPos );
			this.rightWindPos.spriteName = GetWindSpriteName( rightWindPos );
			this.oppositeWindPos.spriteName = GetWindSpriteName( oppositeWindPos );
			this.leftWindPos.spriteName = GetWindSpriteName( leftWindPos );
		}

		public void Play()
		{
			gameObject.SetActive( true );
			EventDelegate.Set( playTween.onFinished, delegate
			{
				// Each stage replaces the finish handler with Set before playing the next group,
				// so a finished tween triggers only the following stage.
				EventDelegate.Set( playTween.onFinished, delegate
				{	
					// The coroutine runs on this component, which Play has already activated.
					StartCoroutine( WaitSecondToDo( showTimeRange, delegate()
					{
						EventDelegate.Set( playTween.onFinished, delegate()
						{
							if( null != _catchDoneCb )
								_catchDoneCb();
							Reset();
						} );
						playTween.tweenGroup = 1;	
						playTween.Play( true );
					} ) );
				} );
				playTween.tweenGroup = 2;	
				playTween.Play( true );
			} );
			playTween.tweenGroup = 0;	
			playTween.Play( true );
		}

		IEnumerator WaitSecondToDo( float sec, Action doAction )
		{
			yield return new WaitForSeconds( sec );
			if( null != doAction )
				doAction();
		}

		private string GetWindSpriteName( uint windPos )
		{
			// A prefix of "w" and position 2 give "w42"; the "4" is the same for every position.
			return windSpritePrefixWord + "4" + windPos;
		}
	}
}
