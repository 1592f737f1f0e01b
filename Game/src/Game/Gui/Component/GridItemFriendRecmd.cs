/*
 * Fills one reusable row of a recommended-friend list. UpdateItem takes a record or null, and
 * either blanks the row or shows the icon, nickname and level and wires the invite button. The
 * icon comes from a role atlas unless the record has a non-empty fb_uid with use_fb_icon set, in
 * which case a coroutine downloads the Facebook profile picture into the texture. Inviting sends a
 * friends-server command with the player uid as JSON and adds the account id to the player's
 * ignore-recommendation list.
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
	public class GridItemFriendRecmd : MonoBehaviour
	{
		[SerializeField]
		private GameObject _inviteBtn;
		[SerializeField]
		private UISprite _iconSprite;
		[SerializeField]
		private UITexture _iconTexture;
		[SerializeField]
		private UILabel _nicknameLabel;
		[SerializeField]
		private UILabel _levelLabel;

		private FriendRecmdData _data;

		public void UpdateItem (FriendRecmdData recmdData)
		{
			// Rows are reused, so a picture download still running for the previous record is
			// stopped here; otherwise it could land on this row after the new data is shown.
			this.StopAllCoroutines();

			_data = recmdData;
			if (_data == null) {
				SetEmpty();
			} else {
				SetItem();	
			}
		}

		private void SetEmpty ()
		{
			UpdateIcon(0);
			UpdateNickname(string.Empty);
			UpdateLevel(0);

			// Clearing onClick keeps a blank row, whose _data is null, from reaching the invite
			// handler.
			_inviteBtn.GetAddComponent<UJUIEventListener>().onClick = null;
		}

		private void SetItem ()
		{
			UpdateIcon(_data.role_id, _data.fb_uid);
			UpdateNickname(_data.nickname);
			UpdateLevel(_data.level);

			_inviteBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnInviteClick;
		}

		private void UpdateIcon (int roleID, string fb_uid = null)
		{
			if (_iconSprite == null || _iconTexture == null) {
				return;
			}
			
			// fb_uid is tested first, so for a blank row, where _data is null and fb_uid keeps its
			// default null, use_fb_icon is never read.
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

		private void UpdateNickname (string nickname)
		{
			if (_nicknameLabel == null) {
				return;
			}
			_nicknameLabel.text = nickname;
		}

		private void UpdateLevel (int level)
		{
			if (_levelLabel == null) {
				return;
			}
			string str = string.Format("Lv.{0}", level);
			_levelLabel.text = str;
		}

		private void OnBtnInviteClick (GameObject btn)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("friend_uid", _data.player_uid);
			string param = JsonConvert.SerializeObject(dict);
			RpcImplement.RpcSender.FriendsServerCmd(5, param);

			// The Contains check keeps repeated clicks from adding the same account id to the
			// ignore list twice.
			if (!SingletonBase<PlayerData>.Instance.PlayerFriend.GetIgnoreRecmdList.Contains(_data.acc_id)) {
				SingletonBase<PlayerData>.Instance.PlayerFriend.GetIgnoreRecmdList.Add(_data.acc_id);
			}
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
					// The callback gets null on failure; UpdateIcon's callback ignores null, so
					// the icon stays empty.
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
