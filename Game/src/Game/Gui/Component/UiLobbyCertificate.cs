/*
 * Shows queued certificate messages one at a time, each sliding in, holding for three seconds and
 * sliding out. Show starts polling CertificateManager every five seconds. Check dequeues an entry,
 * stops polling and plays the in tween, whose finish schedules Stop. Stop's out tween finishes
 * back into Check, so the loop runs until the queue is empty and the object is deactivated.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;

namespace Game.Gui.Component
{
	public class UiLobbyCertificate : MonoBehaviour {

		private const float _CHECK_PER_SECOND = 5f;
		private const float _DELAY_TIME = 3f;
		private const string _CHECK_FUNC_NAME = "Check";
		[SerializeField]
		private UIPlayTween _playTween;
		[SerializeField]
		private UILabel _info;
		[SerializeField]
		private UISprite _background;
		[SerializeField]
		private int _moveInTweenGroup = 0;
		[SerializeField]
		private int _moveOutTweenGroup = 1;
		//***	自訂函數	***//

		public void Show(){
			CancelInvoke();
			StartCheck();
		}

		public void Hide(){
			StopCheck();
		}

		private void StartCheck(){
			// The IsInvoking guard keeps Check from being scheduled twice when it restarts polling
			// on an empty queue.
			if(!IsInvoking(_CHECK_FUNC_NAME)){
				InvokeRepeating(_CHECK_FUNC_NAME, 0, _CHECK_PER_SECOND);
			}
		}

		private void StopCheck(){
			if(IsInvoking(_CHECK_FUNC_NAME)){
				CancelInvoke(_CHECK_FUNC_NAME);
			}

			// Clears leftover finish callbacks so a stale Stop or Check cannot fire after polling
			// stops.
			if(_playTween.onFinished != null && _playTween.onFinished.Count > 0){
				_playTween.onFinished.Clear();
			}
		}

		private void Check(){
			CertificateData data = CertificateManager.Instance.Dequeue();
			if (data == null){
				StartCheck();

				// check hide state
				this.gameObject.SetActive(false);
				return;
			}

			StopCheck();

			// refresh ui
			_background.spriteName = data.ChangeUI ? "congrats_bg02" : "congrats_bg";
			_info.text = data.Message;

			// check show state
			if (!this.gameObject.activeSelf){
				// show ui
				this.gameObject.SetActive(true);
			}
			
			PlayTweener(true, delegate {
				Invoke("Stop", _DELAY_TIME);
			});
		}

		private void Stop(){
			if(IsInvoking("Stop")){
				CancelInvoke("Stop");
			}

			if (gameObject.activeInHierarchy){
				PlayTweener(false, Check);
			}
		}

		private void PlayTweener(bool isForward , EventDelegate.Callback finishCb = null){
			// bind event
			if (finishCb != null){
				// Added as an NGUI one-shot delegate, which is removed after it fires once.
				EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
			}
			
			// set tween group
			_playTween.tweenGroup = isForward ? _moveInTweenGroup : _moveOutTweenGroup;
			
			// play
			_playTween.Play(true);
		}
	}
}
