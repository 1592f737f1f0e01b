/*
 * Drives the final settlement panel. SetPlayerInfos fills four info rows and four effect rows from
 * parallel lists, SetNormalBtns or SetRankBtns picks the visible button set and stores its click
 * callbacks, and SetTimer starts the shared UiMjTimer. Show scales the panel up, restarts the
 * timer and plays the move-in tween, whose finish handler animates each stored row. Hide resets
 * the timer and scales the panel to zero after the move-out tween. Rows are cached in two
 * dictionaries keyed by row index, which Show and ReleaseMMAtlas walk from 0 to Count-1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
	public class UiMjTotalSettlement : MonoBehaviour
	{
		public bool IsShow { get; private set; }

		public UIButton normalAgainBtn;
		public UIButton normalLeaveBtn;
		public GameObject normal;

		public UIButton rankAgainBtn;
		public UIButton rankLeaveBtn;
		public UILabel playerGainPoint;
		public UILabel playerNowPoint;
		public UILabel playerNowRank;
		public GameObject rank;

		public UIPlayTween moveInOut;
		public UjScrollView totalSettlementInfoScrollView;
		public UjScrollView effectScrollView;
		public UiMjTimer timer;

		private Action _normalAgainBtnCb;
		private Action _normalLeaveBtnCb;
		private Action _rankAgainBtnCb;
		private Action _rankLeaveBtnCb;
		private Dictionary<int, UiMjTotalSettlementInfo> _uiMjTotalSettlementInfos;
		private Dictionary<int, UiMjTotalSettlementEffect> _uiMjTotalSettlementEffects;
		/// <summary>
		/// Creates the dictionary on first access, so callers never see null even before
		/// SetPlayerInfos has run.
		/// </summary>
		private Dictionary<int, UiMjTotalSettlementInfo> UiMjTotalSettlementInfos
		{
			get
			{
				_uiMjTotalSettlementInfos = _uiMjTotalSettlementInfos ?? new Dictionary<int, UiMjTotalSettlementInfo>();
				return _uiMjTotalSettlementInfos;
			}
		}
		private Dictionary<int, UiMjTotalSettlementEffect> UiMjTotalSettlementEffects
		{
			get
			{
				_uiMjTotalSettlementEffects = _uiMjTotalSettlementEffects ?? new Dictionary<int, UiMjTotalSettlementEffect>();
				return _uiMjTotalSettlementEffects;
			}
		}

		void Start()
		{
			// All four buttons route to OnBtnClick, which tells them apart by GameObject.
			NGUITools.AddMissingComponent<UJUIEventListener>(normalAgainBtn.gameObject).onClick = OnBtnClick;
			NGUITools.AddMissingComponent<UJUIEventListener>(normalLeaveBtn.gameObject).onClick = OnBtnClick;
			NGUITools.AddMissingComponent<UJUIEventListener>(rankAgainBtn.gameObject).onClick = OnBtnClick;
			NGUITools.AddMissingComponent<UJUIEventListener>(rankLeaveBtn.gameObject).onClick = OnBtnClick;
		}
			
		public void Reset()
		{
			IsShow = false;
			SetNormalBtns( false, false, null, false, null );
			SetRankBtns( false, false, null, false, null );
			// With a count of 0 the timer's Play returns at once, so this only clears the stored
			// count and callback.
			SetTimer( 0, null );
			timer.Reset();
			SetPlayerInfos( null,  null, null, null, null, null, null, null );
			SetRankInfos( (uint)0, (uint)0, (uint)0 );
			// A zero scale hides the panel without deactivating it; Show sets it back to one.
			transform.localScale = Vector3.zero;
		}

		public void ReleaseMMAtlas()
		{
			for( var i = 0; i < UiMjTotalSettlementInfos.Count; ++i )
				UiMjTotalSettlementInfos[i].ReleaseMMAtlas();
		}

		public void SetTimer( int timer, Action timeUpCb )
		{
			// The callback and count must be set before Play, since Play returns early when the
			// count is zero or less.
			this.timer.SetTimeUpCb( timeUpCb );
			this.timer.SetTimer( timer );
			this.timer.Play();
		}

		public void SetPlayerInfos( 
			List<string> nicknames, List<double> totalGainPoint, List<double> totalGainMoney, 
			List<int> roleIds, List<int> clothIds, 
			List<int> mmEmotion, List<int> state, List<int> effect )
		{
			totalSettlementInfoScrollView.Reposition( null );
			// Each of the four rows reads its own index from every list, so any list that is
			// non-null and non-empty needs at least four entries. Null or empty lists fall back to
			// blank text, zero values, emotion 1 (DRAW) and no light.
			totalSettlementInfoScrollView.SetContent<UiMjTotalSettlementInfo>( 4, delegate( UiMjTotalSettlementInfo uiItem, int index )
			{
				uiItem.SetNickname( null == nicknames || 0 == nicknames.Count ? string.Empty : nicknames[index] );
				uiItem.SetTotalGainMoney( null == totalGainMoney || 0 == totalGainMoney.Count ? 0 : totalGainMoney[index] );
				uiItem.SetTitle( null == totalGainPoint || 0 == totalGainPoint.Count ? string.Empty : "分數" );
				uiItem.SetTotalGainPoint( null == totalGainPoint || 0 == totalGainPoint.Count ? 0 : totalGainPoint[index] );
				uiItem.SetState( null == state || 0 == state.Count ? 0 : state[index] );
				uiItem.SetMM( null == roleIds || 0 == roleIds.Count ? 0 : roleIds[index], null == clothIds  || 0 == clothIds.Count ? 0 : clothIds[index], 
					(UiMjTotalSettlementInfo.MMEmotion)(null == mmEmotion || 0 == mmEmotion.Count ? 1 : mmEmotion[index]) );
				// An effect value of 1 both lights the winner frame here and selects the Win
				// animation in the effect row below.
				uiItem.SetLight( null == effect || 0 == effect.Count ? false : (effect[index] == 1) );

				if( UiMjTotalSettlementInfos.ContainsKey( index ) )
					UiMjTotalSettlementInfos[index] = uiItem;
				else
					UiMjTotalSettlementInfos.Add( index, uiItem );
				// Rows slide down from y 534 to 0 and start 0.1 s apart: row 0 at once, row 3
				// after 0.3 s.
				uiItem.moveTween.from = new Vector3( uiItem.gameObject.transform.localPosition.x, 534, 0 );
				uiItem.moveTween.to = new Vector3( uiItem.gameObject.transform.localPosition.x, 0, 0 );
				uiItem.moveTween.delay = index * 0.1f;
			}, false );

			effectScrollView.Reposition( null );
			effectScrollView.SetContent<UiMjTotalSettlementEffect>( 4, delegate( UiMjTotalSettlementEffect uiItem, int index )
			{
				// Cast straight to EffectType, so 0 is None, 1 Win, 2 Lose and 3 Draw.
				var type = null == effect || 0 == effect.Count ? 0 : effect[index];
				var mmEffectType = (UiMjTotalSettlementEffect.EffectType)type;
				uiItem.SetEffect( mmEffectType );

				if( UiMjTotalSettlementEffects.ContainsKey( index ) )
					UiMjTotalSettlementEffects[index] = uiItem;
				else
					UiMjTotalSettlementEffects.Add( index, uiItem );
			}, false );
		}

		public void SetRankInfos( uint totalRoundGainScore, uint playerNowPoint, uint playerNowRank )
		{
			playerGainPoint.text = totalRoundGainScore.ToString();
			this.playerNowPoint.text = playerNowPoint.ToString();
			this.playerNowRank.text = playerNowRank.ToString();
		}

		public void SetNormalBtns( bool enable, 
			bool leaveBtnEnable, Action leaveBtnCb, 
			bool againBtnEnable, Action againBtnCb )
		{
			normal.SetActive( enable );
			// Showing one button set always hides the other, so the later of SetNormalBtns and
			// SetRankBtns decides which panel can be visible.
			rank.SetActive( false );

			normalLeaveBtn.gameObject.SetActive( leaveBtnEnable );
			_normalLeaveBtnCb = leaveBtnCb;

			normalAgainBtn.gameObject.SetActive( againBtnEnable );
			_normalAgainBtnCb = againBtnCb;
		}

		public void SetRankBtns( bool enable, 
			bool leaveBtnEnable, Action leaveBtnCb, 
			bool againBtnEnable, Action againBtnCb )
		{
			rank.SetActive( enable );
			normal.SetActive( false );

			rankAgainBtn.gameObject.SetActive( againBtnEnable );
			_rankAgainBtnCb = againBtnCb;

			rankLeaveBtn.gameObject.SetActive( leaveBtnEnable );
			_rankLeaveBtnCb = leaveBtnCb;
		}

		public void Show()
		{
			IsShow = true;
			transform.localScale = Vector3.one;
			// Restarts the countdown from the count last given to SetTimer.
			timer.Play();
			// Set replaces any earlier finish handler, such as the one Hide installs, so the rows
			// animate only after this move-in.
			EventDelegate.Set( moveInOut.onFinished, delegate()
			{
				for( var i = 0; i < UiMjTotalSettlementInfos.Count; ++i )
					UiMjTotalSettlementInfos[i].Show();

				for( var i = 0; i < UiMjTotalSettlementEffects.Count; ++i )
					UiMjTotalSettlementEffects[i].Show();
			} );
			moveInOut.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
			moveInOut.tweenGroup = 0;
			moveInOut.Play( true );
		}

		public void Hide()
		{
			IsShow = false;
			timer.Reset();

			// Scaling to zero waits for the move-out tween to finish, so the panel stays visible
			// while it animates away.
			EventDelegate.Set( moveInOut.onFinished, delegate()
			{
				transform.localScale = Vector3.zero;
			} );
			moveInOut.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
			moveInOut.tweenGroup = 1;
			moveInOut.Play( true );
		}

		void OnBtnClick( GameObject obj )
		{
			// Calls the callback stored for the matching button; a click from any other object
			// does nothing.
			if( obj == normalAgainBtn.gameObject )
				_normalAgainBtnCb();
			else if( obj == normalLeaveBtn.gameObject )
				_normalLeaveBtnCb();
			else if( obj == rankAgainBtn.gameObject )
				_rankAgainBtnCb();
			else if( obj == rankLeaveBtn.gameObject )
				_rankLeaveBtnCb();
		}
	}
}
