/*
 * Shows two wind signs through an Animator. SetWind maps each value to one of four sprite names
 * set on the component, and Play activates the object and fires the "Play" trigger. AnimationDone
 * runs the done callback and then Reset, which deactivates the object and clears both sprites.
 */
using System;
using UnityEngine;

namespace Game.Gui.Component
{
	public class UiMjWindTitle : MonoBehaviour
	{
		public string eastWindSpriteName;
		public string southWindSpriteName;
		public string westWindSpriteName;
		public string northWindSpriteName;
		public Animator anim;
		public UISprite wind1;
		public UISprite wind2;
		private Action _showDoneCb;

		public void Reset()
		{
			gameObject.SetActive( false );
			wind1.spriteName = null;
			wind2.spriteName = null;
		}

		public void SetShowDoneCb( Action showDoneCb )
		{
			_showDoneCb = showDoneCb;
		}

		public void SetWind( uint wind1, uint wind2 )
		{
			this.wind1.spriteName = GetWindSprite( wind1 );
			this.wind2.spriteName = GetWindSprite( wind2 );
		}

		private string GetWindSprite( uint wind )
		{
			var sprite = string.Empty;
			// Values 1 to 4 select east, south, west and north; any other value gives an empty
			// name.
			switch( wind )
			{
			case 1:
				sprite = eastWindSpriteName;
				break;
			case 2:
				sprite = southWindSpriteName;
				break;
			case 3:
				sprite = westWindSpriteName;
				break;
			case 4:
				sprite = northWindSpriteName;
				break;
			default:
				sprite = string.Empty;
				break;
			}
			return sprite;
		}

		public void Play()
		{
			// Without an Animator the object stays inactive and only a warning is logged.
			if( null == anim )
			{
				TitanUtil.Log.Warn( "anim is not exist." );
				return;
			}
			gameObject.SetActive( true );
			anim.SetTrigger( "Play" );
		}

		public void AnimationDone()
		{
			if( null != _showDoneCb )
				_showDoneCb();
			Reset();
		}
	}
}
