/*
 * Scrolls marquee messages leftward across a clipped panel, one at a time. A five-second poll asks
 * MarqueeManager for the next message. When one is shown, polling stops, and the tween's finish
 * callback runs the poll again. Messages of sub type 1 are held back until a room jackpot read
 * through Lua nears a threshold.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Utility;

namespace Game.Gui.Component{
	public class UiMarquee : MonoBehaviour {

		[SerializeField]
		private UILabel _scrollText;
		[SerializeField]
		private TweenPosition _tweenScrollText;
		private bool _marqueeProcessing;
		private float _panelScrollTextClippingWidth;
		private float _labelScrollTextX;


		private const float _MARQUEE_SPEED_PIEXL_PER_SECOND = 80f;
		private const float _CHECK_MARQUEE_PER_SECOND = 5f;

		private void Awake(){
			_panelScrollTextClippingWidth = _scrollText.parent.transform.GetComponent<UIPanel>().GetViewSize().x;
			// The start x is the parent's x plus half the clip width. For example, a width of 600
			// at x 0 gives 300.
			_labelScrollTextX = _scrollText.parent.transform.localPosition.x + _panelScrollTextClippingWidth / 2;
		}

		public void Show(){
			StartMarqueeCrontab();
		}

		public void Hide(){
			StopMarqueeCrontab();
			EventDelegate.Remove(_tweenScrollText.onFinished, MarqueeCrontab);
		}

		private void StartMarqueeCrontab(){
			if(_marqueeProcessing){
				return;
			}
			_marqueeProcessing = true;
			InvokeRepeating("MarqueeCrontab", 0, _CHECK_MARQUEE_PER_SECOND);
		}
		
		private void StopMarqueeCrontab(){
			if (IsInvoking("MarqueeCrontab")) {
				CancelInvoke("MarqueeCrontab");
			}
			_marqueeProcessing = false;
		}

		private void MarqueeCrontab(){

			MarqueeData marqueeData = MarqueeManager.Instance.GetMarqueeData();

			if(marqueeData == null){
				// With nothing queued, this keeps the poll running, or restarts it after a
				// finished scroll.
				StartMarqueeCrontab();
				return;
			}

			// 台幣累積樂透條件累
			if(marqueeData.SubType == 1){
				// Sub type 1 only: asks the Lua PlayerScene for the room's jackpot and reads
				// result 0 as a double.
				object[] set = HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua",
				                               "PlayerScene",
				                               "get_room_jp",
				                               marqueeData.PlatformId ,
				                               marqueeData.RoomId);
				int currentJp = (int)GlobalFunc.AryObjtoT<double>(set, 0);
				int needJp = marqueeData.JpAnnounce * 10000;

				if(currentJp < needJp){
					// The long cast keeps the multiply by 100 from overflowing int. Needing
					// 1,000,000 with 950,000 gives 5, so the message is re-queued; 800,000 gives
					// 20, so it is dropped.
					int diffPercent = (int)((long)(needJp - currentJp) * 100 / needJp);
					if(diffPercent <= 10){
						MarqueeManager.Instance.AddMarqueeData(marqueeData);
					}else{
						TitanUtil.Log.Debug("delete marquee msg:{0}, jp:{1}, jpAnnounce:{2}",marqueeData.Message, currentJp, marqueeData.JpAnnounce);
					}
					StartMarqueeCrontab();
					return;
				}
			}

			StopMarqueeCrontab();

			_scrollText.text = marqueeData.Message;
			
			EventDelegate.Add(_tweenScrollText.onFinished, new EventDelegate(MarqueeCrontab));
			
			_tweenScrollText.ResetToBeginning();
			
			// The label travels the clip width plus its own width. For example, 600 plus 400
			// pixels at 80 per second lasts 12.5 seconds.
			float width = (_panelScrollTextClippingWidth + _scrollText.width);
			
			float toPositionX = _labelScrollTextX - width;
			float diff = (float)System.Math.Abs(_labelScrollTextX - toPositionX);
			float duration = diff / _MARQUEE_SPEED_PIEXL_PER_SECOND;
		
			_tweenScrollText.to = new Vector3(toPositionX, 0f, 0f);
			_tweenScrollText.duration = duration;
			
			_tweenScrollText.PlayForward();
		}
	}
}
