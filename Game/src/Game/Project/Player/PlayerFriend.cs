/*
 * Client-side friend state for the player: the friend list, friend-activity entries and missions,
 * received invitations, recommended friends and an ignore list. The dictionaries are created once
 * in the constructor and are emptied by the Clear methods rather than replaced. Two remind flags,
 * together with the saved first-open preference, decide whether friend buttons show a reminder.
 * CheckFriendInvitationRemind, when called repeatedly, asks the friends server for new invitations
 * at most once per interval. The data classes at the end are the records these dictionaries hold.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Event;
using Game.Core.Scene;
using Game.Core.Util;
using Game.RpcImplement;
using Game.Common;
using Game.Conf;
using Game.Core.Async;

namespace Game.Project.Player {
	public class PlayerFriend {
		/// <summary>
		/// Measured in seconds and compared against Unity's Time.time.
		/// </summary>
		private const float _friendCheckInterval = 5; //好友邀請檢測間隔時間
		/// <summary>
		/// Game time of the last invitation check; because it starts at 0, the first check goes out
		/// once Time.time passes the interval.
		/// </summary>
		private float _friendCheckTimer = 0;
		private Dictionary<string, FriendListData> _friendDataDic = null; //好友資料
		/// <summary>
		/// Missions are indexed twice, by id and by step, and SetMissionData fills both maps
		/// together.
		/// </summary>
		private Dictionary<int,FriendActivityMissionData> _missionIdToDataDic = null;
		private Dictionary<int, FriendActivityMissionData> _missionStepToDataDic = null;
		private Dictionary<string, FriendActivityData> _friendActivityDataDic = null; //好友活動資料
		private Dictionary<string, FriendInvitationData> _friendInvitationDataDic = null; //好友邀請列表
		private Dictionary<string, FriendRecmdData> _friendRecmdDataDic = null; //推薦好友

		private List<string> _ignoreRecmdList = null;
		private bool _friendBtnRemindFlag; // 好友提醒旗標
		private bool _friendInvitationRemindFlag; // 好友邀請提醒旗標
		
		public PlayerFriend() {
			_friendDataDic = new Dictionary<string, FriendListData>();
			_friendActivityDataDic = new Dictionary<string, FriendActivityData>();
			_missionIdToDataDic = new Dictionary<int, FriendActivityMissionData>();
			_missionStepToDataDic = new Dictionary<int, FriendActivityMissionData>();
			_friendInvitationDataDic = new Dictionary<string, FriendInvitationData>();
			_friendRecmdDataDic = new Dictionary<string, FriendRecmdData>();
			_ignoreRecmdList = new List<string>();
			Event = new EventDispatcher<FriendEvent>();
			// 確定是否有查過fb好友
			CheckedFacebookFriend = false;
		}

		public EventDispatcher<FriendEvent> Event { get; private set; } 
		public bool CheckedFacebookFriend { get; set; } //是否查過fb好友
		public int MaxFriendListNum { get; set; }


		/// <summary>
		/// Returns the live dictionary, so edits made by callers change this state. The List
		/// properties below instead return a fresh copy of the values in dictionary enumeration
		/// order.
		/// </summary>
		public Dictionary<string, FriendListData> GetFriendDataDic {
			get { return _friendDataDic; }
		}
		public List<FriendListData> GetFriendDataList {
			get { return new List<FriendListData>(_friendDataDic.Values); }
		}
		public void ClearFriendList() {
			_friendDataDic.Clear();
		}
		
		public void ClearFriendActivityData() {
			_friendActivityDataDic.Clear();
		}

		/// <summary>
		/// Returns null when no mission is stored for that step.
		/// </summary>
		public FriendActivityMissionData GetMissionDataByStep(int order) {
			return _missionStepToDataDic.ContainsKey(order) ? _missionStepToDataDic[order] : null;
		}
		public FriendActivityMissionData GetMissionDataById(int id) {
			return _missionIdToDataDic.ContainsKey(id) ? _missionIdToDataDic[id] : null;
		}
		/// <summary>
		/// Overwrites any entry with the same id or step. If a mission's step changes, its old step
		/// entry stays in the step map until ClearMissionData.
		/// </summary>
		public void SetMissionData(FriendActivityMissionData data) {
			_missionIdToDataDic[data.id] = data;
			_missionStepToDataDic[data.step] = data;
		}
		public void ClearMissionData() {
			_missionIdToDataDic.Clear();
			_missionStepToDataDic.Clear();
		}

		public int MaxFriendActivityNum { get; set; }
		public long FriendActivityStartTime { get; set; }
		public long FriendActivityEndTime { get; set; }
		public Dictionary<string, FriendActivityData> GetFriendActivityDataDic {
			get { return _friendActivityDataDic; }
		}
		public List<FriendActivityData> GetFriendActivityDataList {
			get { return new List<FriendActivityData>(_friendActivityDataDic.Values); }
		}
		public int MaxInvitationNum { get; set; }
		public Dictionary<string, FriendInvitationData> GetFriendInvitationDic {
			get { return _friendInvitationDataDic; }
		}
		public List<FriendInvitationData> GetFriendInvitationList {
			get { return new List<FriendInvitationData>(_friendInvitationDataDic.Values); }
		}
		public Dictionary<string, FriendRecmdData> GetFriendRecmdDataDic {
			get { return _friendRecmdDataDic; }
		}
		public List<FriendRecmdData> GetFriendRecmdDataList {
			get { return new List<FriendRecmdData>(_friendRecmdDataDic.Values); }
		}
		public List<string> GetIgnoreRecmdList {
			get { return _ignoreRecmdList; }
		}
		public void ClearFriendRecmdList() {
			_friendRecmdDataDic.Clear();
		}
		public void ClearFriendInvitation() {
			_friendInvitationDataDic.Clear();
		}
	
		// 設定新推薦朋友旗標
		public void SetFriendBtnRemindFlag(bool b) {
			_friendBtnRemindFlag = b;
		}
		// 設定新好友邀請旗標
		public void SetFriendInvitationRemindFlag(bool b) {
			_friendInvitationRemindFlag = b;
		}
		// 獲得是否有新推薦朋友提醒旗標
		public bool GetFriendBtnRemindFlag() {
			return GetFriendBtnRemindFlag(0);
		}
		/// <summary>
		/// order selects the flag: 0 also adds the first-open check, which is true while
		/// ClientPrefs.OpenedFriendPanel is 0; 1 is the recommend flag; 2 is the invitation flag;
		/// any other value is either flag without the first-open check.
		/// </summary>
		public bool GetFriendBtnRemindFlag(int order) {
			if (order == 0) {
				bool isFirstOpenFriendFlag = ClientPrefs.OpenedFriendPanel == 0;
				return _friendBtnRemindFlag || _friendInvitationRemindFlag || isFirstOpenFriendFlag;
			} else if (order == 1) {
				return _friendBtnRemindFlag;
			} else if (order == 2) {
				return _friendInvitationRemindFlag;
			} else {
				return _friendBtnRemindFlag || _friendInvitationRemindFlag;
			}
		}
		public void CheckFriendInvitationRemind() {
			// Throttle example: with the timer at 6, a call at Time.time 10 does nothing, while
			// one at 11.5 sends and moves the timer to 11.5. The check needs strictly more than 5
			// seconds to have passed.
			if (Time.time > _friendCheckTimer + _friendCheckInterval) {
				RpcSender.FriendsServerCmd((uint)RpcID.CheckHasNewInvitation, string.Empty);
				_friendCheckTimer = Time.time;
			}
		}
	}

	#region FriendParse
	/// <summary>
	/// Event carrying arbitrary arguments; the parameterless constructor leaves paramsList null.
	/// </summary>
	public class FriendEvent : EventBase {
		public FriendEvent() { }
		public FriendEvent(params object[] list) { paramsList = list; }
		public object[] paramsList { get; private set; }
	}
	
	public class FriendListData {
		public string accID;
		public string nickName;
		public string uid;
		public int level;
		public long ownMoney;
		public long lastLoginTimestamp;
		public int title_no;
		public bool isMe;
		public int charNo;
		public bool online;
	}

	public class FriendActivityData {
		public string accID;
		public string nickname;
		public string fb_uid;
		public string player_uid;
		public int roleId;
		public long last_login_time;
		public int level;
		public long money;
		public int title;
		public Dictionary<int, FriendActivityRewardData> missionGettingDataDic;

		public FriendActivityData() {
			missionGettingDataDic = new Dictionary<int, FriendActivityRewardData>();
		}

		/// <summary>
		/// Id of the first reward not yet taken, in the dictionary's enumeration order, or 0 when
		/// every reward is taken or none exist.
		/// </summary>
		public int CanGetRewardId {
			get {
				foreach (int key in missionGettingDataDic.Keys) {
					if (!missionGettingDataDic[key].getted) {
						return missionGettingDataDic[key].id;
					}
				}
				return 0;
			}
		}
	}
	
	public class FriendInvitationData {
		public string nickname;
		public string player_uid;
		public string fb_uid;
		public string acc_id;
		public int level;
		public int role_id;
		public bool use_fb_icon = false;
	}

	public class FriendRecmdData {
		public string nickname;
		public string player_uid;
		public string fb_uid;
		public string acc_id;
		public int level;
		public int role_id;
		public bool use_fb_icon = false;
	}

	/// <summary>
	/// A getted value of false is what lets CanGetRewardId return this reward's id.
	/// </summary>
	public class FriendActivityRewardData {
		public int id;
		public bool getted;

		public FriendActivityRewardData(int _id, bool _getted) {
			id = _id;
			getted = _getted;
		}
	}
	public class FriendActivityMissionData {
		public int id;
		public int step;
		public uint rewardid;
		public uint rewardnum;
		public string title;
		public string describe;
	}
	#endregion
}
