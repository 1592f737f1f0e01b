/*
 * Shows one win, draw or lose animation per settlement row. SetEffect records the type and
 * activates only that tween's object. Show plays its group 0 and then chains group 2 when it
 * finishes.
 */
using UnityEngine;

namespace  Game.Gui.Component
{
	public class UiMjTotalSettlementEffect : MonoBehaviour
	{
		public enum EffectType
		{
			None = 0,
			Win = 1,
			Lose = 2,
			Draw = 3,
		}

		public UIPlayTween win;
		public UIPlayTween draw;
		public UIPlayTween lose;

		private EffectType _type;

		public void SetEffect( EffectType type )
		{
			_type = type;
			// None leaves all three objects inactive, and Show then plays nothing.
			win.gameObject.SetActive( type == EffectType.Win );
			draw.gameObject.SetActive( type == EffectType.Draw );
			lose.gameObject.SetActive( type == EffectType.Lose );
		}

		public void Show()
		{
			if( _type == EffectType.Win )
			{
				// Set replaces the finish handler, so repeated Show calls do not stack chained
				// plays.
				EventDelegate.Set( win.onFinished, delegate()
				{
					win.tweenGroup = 2;
					win.Play( true );	
				} );
				win.tweenGroup = 0;
				win.Play( true );	
			}
			else if( _type == EffectType.Draw )
			{
				EventDelegate.Set( draw.onFinished, delegate()
				{
					draw.tweenGroup = 2;
					draw.Play( true );	
				} );
				draw.tweenGroup = 0;
				draw.Play( true );	
			}
			else if( _type == EffectType.Lose )
			{
				EventDelegate.Set( lose.onFinished, delegate()
				{
					lose.tweenGroup = 2;
					lose.Play( true );	
				} );
				lose.tweenGroup = 0;
				lose.Play( true );	
			}
		}
	}
}
