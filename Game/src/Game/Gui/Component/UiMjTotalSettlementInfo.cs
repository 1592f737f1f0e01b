/*
 * Fills one row of the settlement panel: nickname, money and point labels, a state badge, a
 * character portrait drawn through GameFunc, and a set of winner lights. Each setter returns early
 * when its target widget is unassigned, so a row prefab may leave parts out. Show plays the row's
 * move-in tween, and ReleaseMMAtlas drops the portrait's atlas.
 */
using UnityEngine;

namespace Game.Gui.Component
{
	public class UiMjTotalSettlementInfo : MonoBehaviour
	{
		public enum MMEmotion
		{
			WIN = 0,
			DRAW = 1,
			LOSE = 2,
		}

		public UISprite mm;
		public UILabel nickname;
		public UILabel money;
		public UILabel title;
		public UILabel addIntegral;
		public UILabel minusIntegral;
		public UISprite noMoney;
		public UISprite leave;
		public GameObject winnerRightLight;
		public GameObject winnerLeftLight;
		public GameObject winnerRightLight1;
		public GameObject winnerLeftLight1;
		public GameObject winnerRightLight2;
		public GameObject winnerLeftLight2;
		public GameObject winnerLightFrame;
		public UIPlayTween moveInOut;
		public TweenPosition moveTween;

		public void SetState( int state )
		{
			if( null == noMoney || null == leave )
				return;

			// State 3 shows the no-money badge and 2 or 4 the leave badge; any other value hides
			// both.
			noMoney.enabled = state == 3;
			leave.enabled = state == 2 || state == 4;
		}

		public void SetNickname( string nickname )
		{
			if( null == this.nickname )
				return;
			this.nickname.text = nickname;
		}
			
		public void SetTotalGainMoney( double totalGainMoney )
		{
			if( null == money )
				return;
			// Non-negative amounts get a leading plus: 12.5 shows "+12.5" and 0 shows "+0", while
			// -3 shows "-3" from the number's own sign.
			var addSymbol = totalGainMoney >= 0 ? "+" : string.Empty;
			money.text = string.Format( "{0}{1}", addSymbol, totalGainMoney );
		}

		public void SetTitle( string title )
		{
			if( null == this.title )
				return;
			this.title.text = title;
		}

		public void SetTotalGainPoint( double totalGainPoint )
		{
			if( null == addIntegral || null == minusIntegral )
				return;
			// Only one of the two labels is visible at a time, and only that one gets new text.
			addIntegral.enabled = totalGainPoint >= 0;
			minusIntegral.enabled = totalGainPoint < 0;
			if( totalGainPoint >= 0 )
				addIntegral.text = string.Format( "+{0}", totalGainPoint );
			else
				minusIntegral.text = totalGainPoint.ToString();
		}

		public void SetMM( int roleId, int clothes, MMEmotion mmEmotion )
		{
			if( null == mm )
				return;

			// A zero role or clothing id hides the portrait instead of loading art.
			if(roleId == 0 || clothes == 0)
				mm.enabled = false;
			else
			{
				mm.enabled = true;
				// WIN maps to the LargeHappy face, LOSE to Tired, and DRAW or any other value to
				// Idle.
				if (mmEmotion == MMEmotion.WIN)
					GameFunc.SetMMHalfInGameAtlas( mm, roleId, clothes, false,
						(int)UiMjBoardControl.MMEmotion.LargeHappy );
				else if (mmEmotion == MMEmotion.LOSE)
					GameFunc.SetMMHalfInGameAtlas( mm, roleId, clothes, false,
						(int)UiMjBoardControl.MMEmotion.Tired );
				else
					GameFunc.SetMMHalfInGameAtlas( mm, roleId, clothes, false,
						(int)UiMjBoardControl.MMEmotion.Idle );
			}
		}

		public void SetLight( bool isWinner )
		{
			var fun = new System.Action<bool>(( enable ) =>
			{
				if( null != winnerLeftLight )
					winnerLeftLight.SetActive( enable );
				if( null != winnerRightLight )
					winnerRightLight.SetActive( enable );
				if( null != winnerLeftLight1 )
					winnerLeftLight1.SetActive( enable );
				if( null != winnerRightLight1 )
					winnerRightLight1.SetActive( enable );
				if( null != winnerLeftLight2 )
					winnerLeftLight2.SetActive( enable );
				if( null != winnerRightLight2 )
					winnerRightLight2.SetActive( enable );
				if( null != winnerLightFrame )
					winnerLightFrame.SetActive( enable );
			} );

			// If any of the seven light objects is unassigned, every assigned one is switched off
			// regardless of isWinner.
			if( null == winnerLeftLight || null == winnerRightLight || null == winnerLeftLight1
				|| null == winnerRightLight1 || null == winnerLeftLight2 || null == winnerRightLight2 || null == winnerLightFrame )
			{
				fun( false );
				return;
			}
				
			if( isWinner )
				fun( true );
			else
				fun( false );
		}

		public void Show()
		{
			moveInOut.tweenGroup = 0;
			moveInOut.Play( true );
		}

		public void ReleaseMMAtlas()
		{
			// The atlas is cleared even when no AssignAtlasCtrl is found. In that case only the
			// removal through that component is skipped, and a warning is logged.
			var assignatlasctrl = mm.gameObject.GetComponent<Core.Gui.Component.AssignAtlasCtrl>();
			if( null == assignatlasctrl )
				TitanUtil.Log.Warn( "ReleaseMMAtlas but no AssignAtlasCtrl : mm" );
			else
				assignatlasctrl.RemoveAtlas();
			mm.atlas = null;
		}
	}
}
