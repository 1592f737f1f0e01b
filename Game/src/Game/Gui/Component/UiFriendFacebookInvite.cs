/*
 * Drives the Facebook invite page. Show plays the in tween under an input lock and fills three
 * mission rows with ids 1, 2 and 3 and the activity date range, while Hide plays the out tween and
 * deactivates the page when it ends. Both invite buttons first require that either Facebook bind
 * check passes. They then store a callback that sends invite-server command 7 and open a game
 * request, differing only in the test-mode flag they pass.
 */
using Game.Common;
using com.telveza.mars;
using Game.Gui;
using Game.Core.Scene;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Project.Manager;
using Game.Project;
using UnityEngine;

namespace Game.Gui.Component
{
	public class UiFriendFacebookInvite : MonoBehaviour
	{
		[SerializeField]
		private GameObject _fbIviteBtn;
		[SerializeField]
		private GameObject _testBtn;
		[SerializeField]
		private GameObject _tipBtn;
		[SerializeField]
		private UILabel _aliveTimeLabel;
		[SerializeField]
		private UIPlayTween _playTween;
		[SerializeField]
		private GridItemFriendMission _missionOne;
		[SerializeField]
		private GridItemFriendMission _missionTwo;
		[SerializeField]
		private GridItemFriendMission _missionThree;

		public void Show ()
		{
			PlayTween(true);
			Init();
		}
		
		public void Hide ()
		{
			// When the page is already hidden, returning here avoids taking the out lock and
			// replaying the out tween.
			if ( !this.gameObject.activeInHierarchy ) {
				return;
			}
			
			PlayTween(false);
		}
		
		public void CheckAsset ()
		{
		}

		private void PlayTween(bool forward)
		{
			// The lock key differs per direction, so each finish callback releases only the lock
			// its own tween took.
			string lock_key = "Friend_fbIvite" + ((forward) ? "(in)" : "(out)");
			if (forward) {
				this.gameObject.SetActive(true);
			}
			
			SingletonBase<LockManager>.Instance.LockAll(lock_key);
			
			EventDelegate.Callback onFinished = delegate()
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lock_key);	
				if (!forward) {
					this.gameObject.SetActive(false);
				}
			};
			
			// One-shot, so each play adds a single callback that is removed after it fires.
			EventDelegate.Add(_playTween.onFinished, onFinished, true);
			
			_playTween.tweenGroup = forward ? (int)TWEEN_GROUP_TYPE.TYPE_IN : (int)TWEEN_GROUP_TYPE.TYPE_OUT;
			_playTween.includeChildren = true;
			_playTween.Play(true);
		}

		private void Init() {
			// Each button is optional; a missing one is left unbound.
			if (_fbIviteBtn != null) {
				_fbIviteBtn.GetAddComponent<UJUIEventListener>().onClick = OnInviteBtnClick;
			}

			if (_testBtn != null) {
				_testBtn.GetAddComponent<UJUIEventListener>().onClick = OnTestBtnClick;		
			}

			if (_tipBtn != null) {
				_tipBtn.GetAddComponent<UJUIEventListener>().onClick = OnTipBtnClick;
			}
			
			InitMissionData();
			InitAliveTimeLabel();
		}

		private void InitMissionData ()
		{
			_missionOne.OnUpdateItem(1);
			_missionTwo.OnUpdateItem(2);
			_missionThree.OnUpdateItem(3);
		}

		private void InitAliveTimeLabel ()
		{
			if (_aliveTimeLabel == null) {
				return;
			}
			
			long startST = SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityStartTime;
			long endST = SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityEndTime;
			
			string startDate = GameTime.instance.UnixTimeStampToDateTime(System.Convert.ToDouble(startST)).ToString("yyyy-MM-dd");
			string endDate = GameTime.instance.UnixTimeStampToDateTime(System.Convert.ToDouble(endST)).ToString("yyyy-MM-dd");
			
			// Both dates are formatted even when a stamp is 0; in that case the label shows string
			// 3351 instead of the range.
			if (startST == 0 || endST == 0) {
				_aliveTimeLabel.text = DefString.GetString(3351);
			} else {
				_aliveTimeLabel.text = string.Format("{0} ~ {1}", startDate, endDate);
			}
		}

		private void OnInviteBtnClick (GameObject go)
		{
			bool isBindFacebook = false;
			if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook()) {
				isBindFacebook = true;
			}
			
			if (!isBindFacebook) {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3360));	
				return;
			}

			// The static callback is replaced on every click rather than added to, so only the
			// latest callback stays set.
			LoginManager.GameRequestSuccessCb = delegate () {
				UnityEngine.Debug.LogWarning ("send invite flag.");
				RpcImplement.RpcSender.FbInviteServerCmd(7, string.Empty);
			};

			bool testMode = false;
			// Passing testMode false is the only difference from OnTestBtnClick.
			FacebookFunction.SendGameRequest(DefString.GetString(3361), DefString.GetString(3362), testMode);
		}

		private void OnTipBtnClick(GameObject btn)
		{
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3363));
		}

		private void OnTestBtnClick (GameObject go)
		{
			bool isBindFacebook = false;
			if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook()) {
				isBindFacebook = true;
			}
			
			if (!isBindFacebook) {
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3360));	
				return;
			}
			
			LoginManager.GameRequestSuccessCb = delegate () {
				UnityEngine.Debug.LogWarning ("send invite flag.");
				RpcImplement.RpcSender.FbInviteServerCmd(7, string.Empty);
			};
			
			bool testMode = true;
			FacebookFunction.SendGameRequest(DefString.GetString(3361), DefString.GetString(3362), testMode);
		}
	}
}
