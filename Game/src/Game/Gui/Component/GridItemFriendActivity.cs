/*
 * Fills one row of a friend list with a friend's icon, nickname and the state of three step
 * missions, and lets the player claim a finished step's reward. OnUpdateItem picks the friend for
 * a row index from the player's friend-activity list, sorted by CanGetRewardId. It looks up the
 * mission definitions for steps 1 to 3 and that friend's reward records for the same steps. Each
 * step then gets one of four looks: not reached, reached, claimable or claimed. Only a claimable
 * step gets a click handler, which sends a reward request for that friend and step id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Project;
using Game.RpcImplement;
using Game.Common;
using Game.Project.Data;
using Newtonsoft.Json;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Project.Player;
using Game.Project.Manager;

namespace Game.Gui.Component
{
    public class GridItemFriendActivity : MonoBehaviour
    {
        /// <summary>
        /// The three arrow sprite names are the only sprite names the mission methods set, one for
        /// each unclaimed state; a claimed step blanks its arrow sprite and shows its separate
        /// "get" sprite instead.
        /// </summary>
        private const string ARROW_TASK = "arrow_task";
        
        private const string ARROW_RECEIVE = "arrow_receive";

        private const string ARROW_CARRIEDOUT = "arrow_carriedout";

        [SerializeField]
        private UILabel _nickNameLabel;

        [SerializeField]
        private UILabel _missionOneNameLabel;

        [SerializeField]
        private UILabel _missionOneNameGetLabel;

        [SerializeField]
        private UILabel _missionTwoNameLabel;

        [SerializeField]
        private UILabel _missionTwoNameGetLabel;

        [SerializeField]
        private UILabel _missionThreeNameLabel;

        [SerializeField]
        private UILabel _missionThreeNameGetLabel;

        [SerializeField]
        private UISprite _missionOneSprite;

        [SerializeField]
        private UISprite _missionOneGetSpirte;

        [SerializeField]
        private UISprite _missionTwoSprite;

        [SerializeField]
        private UISprite _missionTwoGetSprite;

        [SerializeField]
        private UISprite _missionThreeSprite;

        [SerializeField]
        private UISprite _missionThreeGetSprite;

        [SerializeField]
        private UISprite _iconSprite;

        [SerializeField]
        private UITexture _iconTexture;

        [SerializeField]
        private GameObject _missionOneBtn;

        [SerializeField]
        private GameObject _missionTwoBtn;

        [SerializeField]
        private GameObject _missionThreeBtn;

        /// <summary>
        /// Friend shown by this row, set by OnUpdateItem and read later by the click handlers;
        /// SetEmpty does not reset it, but it does remove the handlers that would read it.
        /// </summary>
        private FriendActivityData data;

        public void OnUpdateItem(int idx)
        {
            // The bound is the count of GetFriendActivityDataDic, while the row itself is taken
            // from GetFriendActivityDataList below.
            if (SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataDic.Count <= idx)
            {
                SetEmpty();
                return;
            }

            var datalist = SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataList;
            // Sorts descending by CanGetRewardId on every call, before indexing, so a given idx
            // always maps into the sorted order; for example values 0, 5, 3 become 5, 3, 0, and
            // idx 0 shows the friend with 5.
            datalist.Sort((x, y) =>
            {
                return y.CanGetRewardId.CompareTo(x.CanGetRewardId);
            });
            data = datalist[idx];
            // Mission titles for steps 1 to 3 come from the player's own friend data and are the
            // same for every row; any of them may be null, which blanks that step.
            var missonData1 = SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataByStep(1);
            var missonData2 = SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataByStep(2);
            var missonData3 = SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataByStep(3);

            // A missing key gives null, meaning this friend has no reward record for that step
            // yet; an existing record may still be unclaimed or claimed (getted).
            var rewardData1 = data.missionGettingDataDic.ContainsKey(1) ? data.missionGettingDataDic[1] : null;
            var rewardData2 = data.missionGettingDataDic.ContainsKey(2) ? data.missionGettingDataDic[2] : null;
            var rewardData3 = data.missionGettingDataDic.ContainsKey(3) ? data.missionGettingDataDic[3] : null;

            OnUpdateIcon(data.roleId);
            OnUpdateNickName(data.nickname);
            // Step 1 is always passed as active; each later step is active only when the step
            // before it has a reward record. For example, with records for step 1 only: step 1
            // uses its record, step 2 is active with no record and shows ARROW_CARRIEDOUT, and
            // step 3 is inactive with no record and shows ARROW_TASK.
            OnUpdateMissionOne(missonData1, rewardData1, true);
            OnUpdateMissionTwo(missonData2, rewardData2, rewardData1 != null);
            OnUpdateMissionThree(missonData3, rewardData3, rewardData2 != null);
        }

        private void SetEmpty()
        {
            OnUpdateIcon(0);
            OnUpdateNickName(string.Empty);
            OnUpdateMissionOne(null, null, false);
            OnUpdateMissionTwo(null, null, false);
            OnUpdateMissionThree(null, null, false);
            // Handlers are cleared here as well because each mission method returns before
            // touching its button when one of its labels or sprites is unassigned.
            _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = null;
        }

        private void OnUpdateIcon(int charNo)
        {
			bool fbTestMode = false;
			if(!fbTestMode)
			{
				// Returns without any change when no sprite is assigned; in SetEmpty the value 0
				// is passed straight to GameFunc.SetMMIconAtlas.
				if ( null == _iconSprite )
					return;
				
				GameFunc.SetMMIconAtlas( _iconSprite, charNo, 0 );
			}
        }

        private void OnUpdateNickName(string nickname)
        {
            if (_nickNameLabel == null)
            {
                return;
            }
            _nickNameLabel.text = nickname;
        }

        private void OnUpdateMissionOne(FriendActivityMissionData data, FriendActivityRewardData reward, bool active)
        {
            // If any of the four widgets is unassigned, nothing is updated, including the button's
            // click handler.
            if (_missionOneNameLabel == null || _missionOneNameGetLabel == null || _missionOneSprite == null || _missionOneGetSpirte == null)
            {
                return;
            }
            // No mission definition for this step: both labels and the arrow are blanked, the get
            // sprite is hidden and clicks are removed.
            if (data == null)
            {
                _missionOneNameLabel.text = string.Empty;
                _missionOneNameGetLabel.text = string.Empty;
                _missionOneSprite.spriteName = string.Empty;
                _missionOneGetSpirte.gameObject.SetActive(false);
                _missionOneNameGetLabel.text = string.Empty;
                _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = null;
                return;
            }
            // Both labels start with the title; each branch below then blanks one of them, so the
            // title ends up on the name label while unclaimed and on the get label once claimed.
            _missionOneNameLabel.text = _missionOneNameGetLabel.text = data.title;
            // State table: no record and not active gives ARROW_TASK; no record but active gives
            // ARROW_CARRIEDOUT; a record not yet getted gives ARROW_RECEIVE and the only click
            // handler; a getted record shows the get sprite instead of the arrow.
            if (reward == null && !active)
            {
                _missionOneSprite.spriteName = ARROW_TASK;
                _missionOneGetSpirte.gameObject.SetActive(false);
                _missionOneNameGetLabel.text = string.Empty;
                _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (reward == null)
            {
                _missionOneSprite.spriteName = ARROW_CARRIEDOUT;
                _missionOneGetSpirte.gameObject.SetActive(false);
                _missionOneNameGetLabel.text = string.Empty;
                _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (!reward.getted)
            {
                _missionOneSprite.spriteName = ARROW_RECEIVE;
                _missionOneGetSpirte.gameObject.SetActive(false);
                _missionOneNameGetLabel.text = string.Empty;
                // Only this branch binds a handler, so a click can only start a claim while the
                // record exists and getted is false.
                _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = OnMissionOneBtnClick;
            }
            else
            {
                // Claimed: the arrow sprite is blanked and the get sprite is shown, with the title
                // now only on the get label.
                _missionOneSprite.spriteName = string.Empty;
                _missionOneGetSpirte.gameObject.SetActive(true);
                _missionOneNameLabel.text = string.Empty;
                _missionOneBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        /// <summary>
        /// Same states and label rules as step one, applied to the second set of widgets and bound
        /// to OnMissionTwoBtnClick.
        /// </summary>
        private void OnUpdateMissionTwo(FriendActivityMissionData data, FriendActivityRewardData reward, bool active)
        {
            if (_missionTwoNameLabel == null || _missionTwoNameGetLabel == null || _missionTwoSprite == null || _missionTwoGetSprite == null)
            {
                return;
            }
            if (data == null)
            {
                _missionTwoNameLabel.text = string.Empty;
                _missionTwoNameGetLabel.text = string.Empty;
                _missionTwoSprite.spriteName = string.Empty;
                _missionTwoGetSprite.gameObject.SetActive(false);
                _missionTwoNameGetLabel.text = string.Empty;
                _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = null;
                return;
            }
            _missionTwoNameLabel.text = _missionTwoNameGetLabel.text = data.title;
            if (reward == null && !active)
            {
                _missionTwoSprite.spriteName = ARROW_TASK;
                _missionTwoGetSprite.gameObject.SetActive(false);
                _missionTwoNameGetLabel.text = string.Empty;
                _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (reward == null)
            {
                _missionTwoSprite.spriteName = ARROW_CARRIEDOUT;
                _missionTwoGetSprite.gameObject.SetActive(false);
                _missionTwoNameGetLabel.text = string.Empty;
                _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (!reward.getted)
            {
                _missionTwoSprite.spriteName = ARROW_RECEIVE;
                _missionTwoGetSprite.gameObject.SetActive(false);
                _missionTwoNameGetLabel.text = string.Empty;
                _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = OnMissionTwoBtnClick;
            }
            else
            {
                _missionTwoSprite.spriteName = string.Empty;
                _missionTwoGetSprite.gameObject.SetActive(true);
                _missionTwoNameLabel.text = string.Empty;
                _missionTwoBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        /// <summary>
        /// Same states and label rules as step one, applied to the third set of widgets and bound
        /// to OnMissionThreeBtnClick.
        /// </summary>
        private void OnUpdateMissionThree(FriendActivityMissionData data, FriendActivityRewardData reward, bool active)
        {
            if (_missionThreeNameLabel == null || _missionThreeNameGetLabel == null || _missionThreeSprite == null || _missionThreeGetSprite == null)
            {
                return;
            }
            if (data == null)
            {
                _missionThreeNameLabel.text = string.Empty;
                _missionThreeNameGetLabel.text = string.Empty;
                _missionThreeSprite.spriteName = string.Empty;
                _missionThreeGetSprite.gameObject.SetActive(false);
                _missionThreeNameGetLabel.text = string.Empty;
                _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = null;
                return;
            }
            _missionThreeNameLabel.text = _missionThreeNameGetLabel.text = data.title;
            if (reward == null && !active)
            {
                _missionThreeSprite.spriteName = ARROW_TASK;
                _missionThreeGetSprite.gameObject.SetActive(false);
                _missionThreeNameGetLabel.text = string.Empty;
                _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (reward == null)
            {
                _missionThreeSprite.spriteName = ARROW_CARRIEDOUT;
                _missionThreeGetSprite.gameObject.SetActive(false);
                _missionThreeNameGetLabel.text = string.Empty;
                _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            else if (!reward.getted)
            {
                _missionThreeSprite.spriteName = ARROW_RECEIVE;
                _missionThreeGetSprite.gameObject.SetActive(false);
                _missionThreeNameGetLabel.text = string.Empty;
                _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = OnMissionThreeBtnClick;
            }
            else
            {
                _missionThreeSprite.spriteName = string.Empty;
                _missionThreeGetSprite.gameObject.SetActive(true);
                _missionThreeNameLabel.text = string.Empty;
                _missionThreeBtn.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        /// <summary>
        /// Claims the step 1 reward of the friend in the data field, which was set by the last
        /// OnUpdateItem call.
        /// </summary>
        private void OnMissionOneBtnClick(GameObject btn)
        {
            // Checks the record again at click time, so a record that has been marked getted since
            // the row was drawn sends no request.
            if (data.missionGettingDataDic.ContainsKey(1) && !data.missionGettingDataDic[1].getted)
            {
                Dictionary<string, object> arg = new Dictionary<string, object>();
                // The JSON body carries the friend's player_uid and the reward record's id, for
                // example {"friend_uid": ..., "id": ...}.
                arg.Add("friend_uid", data.player_uid);
                arg.Add("id", data.missionGettingDataDic[1].id);
                var json = JsonConvert.SerializeObject(arg);
                
                // The "FriendGetitem" lock is taken before the request goes out, so it is already
                // held when the RPC is sent.
                SingletonBase<LockManager>.Instance.LockAll("FriendGetitem");
                RpcSender.FbInviteServerCmd((uint)FriendActivityRpcCmdDefine.GET_REWARD, json);
            }
        }

        /// <summary>
        /// Step 2 version of the claim: same checks, payload, lock and GET_REWARD command, using
        /// the record under key 2.
        /// </summary>
        private void OnMissionTwoBtnClick(GameObject btn)
        {
            if (data.missionGettingDataDic.ContainsKey(2) && !data.missionGettingDataDic[2].getted)
            {
                Dictionary<string, object> arg = new Dictionary<string, object>();
                arg.Add("friend_uid", data.player_uid);
                arg.Add("id", data.missionGettingDataDic[2].id);
                var json = JsonConvert.SerializeObject(arg);

                SingletonBase<LockManager>.Instance.LockAll("FriendGetitem");
                RpcSender.FbInviteServerCmd((uint)FriendActivityRpcCmdDefine.GET_REWARD, json);
            }
        }

        /// <summary>
        /// Step 3 version of the claim, using the record under key 3.
        /// </summary>
        private void OnMissionThreeBtnClick(GameObject btn)
        {
            if (data.missionGettingDataDic.ContainsKey(3) && !data.missionGettingDataDic[3].getted)
            {
                Dictionary<string, object> arg = new Dictionary<string, object>();
                arg.Add("friend_uid", data.player_uid);
                arg.Add("id", data.missionGettingDataDic[3].id);
                var json = JsonConvert.SerializeObject(arg);

                SingletonBase<LockManager>.Instance.LockAll("FriendGetitem");
                RpcSender.FbInviteServerCmd((uint)FriendActivityRpcCmdDefine.GET_REWARD, json);
            }
        }
    }
}
