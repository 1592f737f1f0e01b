/*
 * Fills one reusable row of the incoming friend-invitation list by its index in the player's
 * invitation list. An index at or past the list's end blanks the row and unhooks both buttons;
 * otherwise the record's icon, nickname and level are shown. Icon handling matches the
 * recommended-friend row: a role atlas sprite, or a downloaded Facebook profile picture when
 * fb_uid is non-empty and use_fb_icon is set. Accept and refuse both send friends-server command 7
 * with the inviter's player uid and a yes or no option as JSON.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using Game.Project.Player;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
	public class GridItemFriendRequest : MonoBehaviour
	{
		[SerializeField]
		private GameObject _acceptBtn;
		[SerializeField]
		private GameObject _refuseBtn;
		[SerializeField]
		private UISprite _iconSprite;
		[SerializeField]
		private UITexture _iconTexture;
		[SerializeField]
		private UILabel _nicknameLabel;
		[SerializeField]
		private UILabel _levelLabel;

		private FriendInvitationData _data;

		public void UpdateItem (int idx)
		{
			// Stops a picture download left over from the previous index so it cannot overwrite
			// this row's icon.
			this.StopAllCoroutines();

			// _data is reset before the bounds check, so a blank row leaves no stale record behind
			// for the click handlers.
			_data = null;
			// Example: with 3 invitations, idx 3 and above give an empty row, while idx 0 to 2
			// read the matching entry.
			if (idx >= SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationList.Count) {
				SetEmpty();
			} else {
				_data = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationList[idx];
				SetItem();
			}
		}

		private void SetEmpty ()
		{
			UpdateIcon(0);
			UpdaiteNickname(string.Empty);
			UpdateLavel(0);

			_acceptBtn.GetAddComponent<UJUIEventListener>().onClick = null;
			_refuseBtn.GetAddComponent<UJUIEventListener>().onClick = null;
		}

		private void SetItem ()
		{
			UpdateIcon(_data.role_id, _data.fb_uid);
			UpdaiteNickname(_data.nickname);
			UpdateLavel(_data.level);

			_acceptBtn.GetAddComponent<UJUIEventListener>().onClick = OnAcceptBtnClick;
			_refuseBtn.GetAddComponent<UJUIEventListener>().onClick = OnRefuseBtnClick;
		}

		private void UpdateIcon (int roleID, string fb_uid = null)
		{
			if (_iconSprite == null || _iconTexture == null) {
				return;
			}
			
			// For a blank row fb_uid is null, so the check ends before _data, which is null here,
			// is read.
			if (fb_uid == null || fb_uid.Equals(string.Empty) || !_data.use_fb_icon) {
				GameFunc.SetMMIconAtlas(_iconSprite, roleID, 0);
				_iconTexture.mainTexture = null;
			} else {
				_iconSprite.atlas = null;
				_iconTexture.mainTexture = null;
				StartCoroutine(fetchImage(fb_uid, (Texture2D texture) => {
					if (texture != null) {
						_iconTexture.mainTexture = texture;
					}
				}));
			}
		}

		private void UpdaiteNickname (string nickname)
		{
			if (_nicknameLabel == null) {
				return;
			}
			_nicknameLabel.text = nickname;
		}

		private void UpdateLavel (int level)
		{
			if (_levelLabel == null) {
				return;
			}
			string str = string.Format("Lv.{0}", level);
			_levelLabel.text = str;
		}

		private void OnAcceptBtnClick (GameObject btn)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("friend_uid", _data.player_uid);
			// Only the option value differs from the refuse request; both go through the same
			// command.
			dict.Add("option", CREQ.EBOOL_TYPE_YES);
			string param = JsonConvert.SerializeObject(dict);
			RpcImplement.RpcSender.FriendsServerCmd(7, param);
		}

		private void OnRefuseBtnClick (GameObject btn)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("friend_uid", _data.player_uid);
			dict.Add("option", CREQ.EBOOL_TYPE_NO);
			string param = JsonConvert.SerializeObject(dict);
			RpcImplement.RpcSender.FriendsServerCmd(7, param);
		}

		IEnumerator fetchImage (string user_id, System.Action<Texture2D> completeCallback)
		{
			// Generate the source URI for the person's picture. The documentation for this path is found
			// here : http://developers.facebook.com/docs/reference/api/
			string url = "http://graph.facebook.com/" + user_id + "/picture?type=large";
			
			// Create a new WWW instance
			WWW www = new WWW(url);
			yield return www;
			
			// If there is no error, we can use the image
			if (string.IsNullOrEmpty(www.error)) {
				if (completeCallback != null) {
					completeCallback(www.texture);
				}
				
			} else {
				Debug.LogError("Load image fail.");
				if (completeCallback != null) {
					completeCallback(null);
				}
			}
		}
	}
}
