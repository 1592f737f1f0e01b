/*
 * Applies server replies about friends, friend search, invitations, recommendations and the
 * invitation reminder to PlayerData.Instance.PlayerFriend. Invoke routes each reply by command
 * number to a handler. The handler parses the JSON payload into PlayerFriend's collections and
 * fields, then dispatches a numbered event on PlayerFriend.Event. A code of 0 means success. The
 * friend, invitation and recommendation handlers clear their collection before filling it, so each
 * successful reply replaces the earlier contents. Entries are keyed by acc_id, and a later
 * duplicate overwrites an earlier one.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using TitanUtil;

    public sealed class FriendsClientCmd : FriendsClientCmdRT
    {
        protected override void Invoke(uint cmd, uint ucode, string json)
        {
            // Convert.ToInt32 is checked. A ucode above int.MaxValue throws OverflowException here
            // instead of wrapping, so no handler runs.
            int num = Convert.ToInt32(ucode);
            Log.Debug(cmd.ToString() + ", " + num + ", " + json, new object[0]);
            // A command not listed only logs a warning. Case 0x10 (16) is the reminder reply.
            switch (cmd)
            {
                case 2:
                    this.OnGetFriendReply(num, json);
                    return;

                case 4:
                    this.OnDeleteFriendReply(num, json);
                    return;

                case 6:
                    this.OnSendInvitationReply(num, json);
                    return;

                case 8:
                    this.OnReplyInvitationReply(num, json);
                    return;

                case 10:
                    this.OnFindFriendReply(num, json);
                    return;

                case 12:
                    this.OnGetInvitationReply(num, json);
                    return;

                case 14:
                    this.OnGetRecmdFriendReply(num, json);
                    return;

                case 0x10:
                    this.OnGetRemindReply(num, json);
                    return;

                default:
                    UnityEngine.Debug.LogWarning("Not Define Cmd(" + cmd + ").");
                    return;
            }
        }

        private void OnDeleteFriendReply(int code, string json)
        {
            // Only success dispatches event 9. A failed delete produces no event and no log.
            if (code == 0)
            {
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(9, new FriendEvent());
            }
        }

        private void OnFindFriendReply(int code, string json)
        {
            // Even on failure, listeners get event 12. Its argument is a FriendRecmdData with an
            // empty acc_id, the same empty result used below when a hit is discarded.
            if (code != 0)
            {
                FriendRecmdData data;
                data = new FriendRecmdData();
                data.acc_id = string.Empty;
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(12, new FriendEvent(new object[] { data }));
                UnityEngine.Debug.LogError(code);
            }
            else
            {
                // Missing fields default to 0 or an empty string.
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                int num = dictionary.ContainsKey("level") ? ((int) dictionary["level"]) : 0;
                int num2 = dictionary.ContainsKey("role_id") ? ((int) dictionary["role_id"]) : 0;
                string str = dictionary.ContainsKey("acc_id") ? ((string) dictionary["acc_id"]) : string.Empty;
                string str2 = dictionary.ContainsKey("name") ? ((string) dictionary["name"]) : string.Empty;
                string str3 = dictionary.ContainsKey("fb_id") ? ((string) dictionary["fb_id"]) : string.Empty;
                string str4 = dictionary.ContainsKey("player_uid") ? ((string) dictionary["player_uid"]) : string.Empty;
                FriendRecmdData data2 = new FriendRecmdData();
                data2.acc_id = str;
                data2.fb_uid = str3;
                data2.level = num;
                data2.nickname = str2;
                data2.player_uid = str4;
                data2.role_id = num2;
                // The hit is discarded only when both checks hold: the found acc_id equals the
                // player's own account, and that acc_id is already in the friend dictionary. A hit
                // that matches only one check is passed on unchanged.
                bool flag = true;
                flag = flag && SingletonBase<PlayerData>.Instance.Account.Acc.Equals(data2.acc_id);
                flag = flag && SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataDic.ContainsKey(data2.acc_id);
                if (flag)
                {
                    data2 = new FriendRecmdData();
                    data2.acc_id = string.Empty;
                }
                // The result, real or emptied, is the event's single argument.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(12, new FriendEvent(new object[] { data2 }));
            }
        }

        private void OnGetFriendReply(int code, string json)
        {
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
                // On failure the event carries the code, so listeners can distinguish it from the
                // argument-less success event.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(7, new FriendEvent(new object[] { code }));
            }
            else
            {
                // Clearing before parsing makes each reply a full replacement. If parsing then
                // throws, the friend list stays empty and no event is sent.
                SingletonBase<PlayerData>.Instance.PlayerFriend.ClearFriendList();
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                int num = dictionary.ContainsKey("max") ? ((int) dictionary["max"]) : 0;
                SingletonBase<PlayerData>.Instance.PlayerFriend.MaxFriendListNum = num;
                // The top-level player_uid marks which entry in player_data belongs to the local
                // player.
                string str = dictionary.ContainsKey("player_uid") ? ((string) dictionary["player_uid"]) : string.Empty;
                List<Dictionary<string, JToken>> list = dictionary.ContainsKey("player_data") ? JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(dictionary["player_data"].ToString()) : new List<Dictionary<string, JToken>>();
                for (int i = 0; i < list.Count; i++)
                {
                    string str2 = list[i].ContainsKey("acc_id") ? ((string) list[i]["acc_id"]) : string.Empty;
                    int num4 = list[i].ContainsKey("level") ? ((int) list[i]["level"]) : 0;
                    string str3 = list[i].ContainsKey("name") ? ((string) list[i]["name"]) : string.Empty;
                    long num5 = list[i].ContainsKey("gold") ? ((long) list[i]["gold"]) : 0L;
                    int num7 = list[i].ContainsKey("role_id") ? ((int) list[i]["role_id"]) : 0;
                    string str4 = list[i].ContainsKey("player_uid") ? ((string) list[i]["player_uid"]) : string.Empty;
                    long num8 = list[i].ContainsKey("last_online_time") ? ((long) list[i]["last_online_time"]) : 0L;
                    int num9 = list[i].ContainsKey("title") ? ((int) list[i]["title"]) : 0;
                    bool flag = list[i].ContainsKey("online") && ((bool) list[i]["online"]);
                    FriendListData item = new FriendListData();
                    item.accID = str2;
                    item.charNo = num7;
                    // isMe compares the top-level uid with the entry's uid. If both are missing,
                    // both are empty strings and the entry counts as the local player.
                    item.isMe = str.Equals(str4);
                    item.lastLoginTimestamp = num8;
                    // For the local player, level and gold come from PlayerData.Info rather than
                    // the payload, so that row shows the client's current values.
                    item.level = item.isMe ? Convert.ToInt32(SingletonBase<PlayerData>.Instance.Info.Level) : num4;
                    item.nickName = str3;
                    item.ownMoney = item.isMe ? Convert.ToInt64(SingletonBase<PlayerData>.Instance.Info.Gold) : num5;
                    item.title_no = num9;
                    item.uid = str4;
                    item.online = flag;
                    // Entries without acc_id are dropped, and a repeated acc_id overwrites the
                    // earlier entry.
                    if (!item.accID.Equals(string.Empty))
                    {
                        SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendDataDic[item.accID] = item;
                    }
                }
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(7, new FriendEvent());
            }
        }

        private void OnGetInvitationReply(int code, string json)
        {
            // Failure only logs. No event is dispatched, unlike the failure branch of
            // OnGetFriendReply.
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
            }
            else
            {
                // The stored invitations are cleared before parsing, so the reply replaces them
                // entirely, and max is overwritten even when missing (then 0).
                SingletonBase<PlayerData>.Instance.PlayerFriend.ClearFriendInvitation();
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                int num = dictionary.ContainsKey("max") ? ((int) dictionary["max"]) : 0;
                SingletonBase<PlayerData>.Instance.PlayerFriend.MaxInvitationNum = num;
                List<Dictionary<string, JToken>> list = dictionary.ContainsKey("data") ? JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(dictionary["data"].ToString()) : new List<Dictionary<string, JToken>>();
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, JToken> dictionary2 = list[i];
                    int num3 = dictionary2.ContainsKey("level") ? ((int) dictionary2["level"]) : 0;
                    int num4 = dictionary2.ContainsKey("role_id") ? ((int) dictionary2["role_id"]) : 0;
                    string str = dictionary2.ContainsKey("acc_id") ? ((string) dictionary2["acc_id"]) : string.Empty;
                    string str2 = dictionary2.ContainsKey("name") ? ((string) dictionary2["name"]) : string.Empty;
                    string str3 = dictionary2.ContainsKey("fb_id") ? ((string) dictionary2["fb_id"]) : string.Empty;
                    string str4 = dictionary2.ContainsKey("player_uid") ? ((string) dictionary2["player_uid"]) : string.Empty;
                    FriendInvitationData item = new FriendInvitationData();
                    item.acc_id = str;
                    item.fb_uid = str3;
                    item.level = num3;
                    item.nickname = str2;
                    item.player_uid = str4;
                    item.role_id = num4;
                    if (!item.acc_id.Equals(string.Empty))
                    {
                        SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendInvitationDic[item.acc_id] = item;
                    }
                }
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(13, new FriendEvent());
            }
        }

        private void OnGetRecmdFriendReply(int code, string json)
        {
            // Failure only logs and leaves the earlier recommendations in place.
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
            }
            else
            {
                // The recommendations are cleared first, so only this reply's entries can remain
                // afterwards.
                SingletonBase<PlayerData>.Instance.PlayerFriend.ClearFriendRecmdList();
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                List<Dictionary<string, JToken>> list = dictionary.ContainsKey("data") ? JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(dictionary["data"].ToString()) : new List<Dictionary<string, JToken>>();
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, JToken> dictionary2 = list[i];
                    int num2 = dictionary2.ContainsKey("level") ? ((int) dictionary2["level"]) : 0;
                    int num3 = dictionary2.ContainsKey("role_id") ? ((int) dictionary2["role_id"]) : 0;
                    string str = dictionary2.ContainsKey("acc_id") ? ((string) dictionary2["acc_id"]) : string.Empty;
                    string str2 = dictionary2.ContainsKey("name") ? ((string) dictionary2["name"]) : string.Empty;
                    string str3 = dictionary2.ContainsKey("fb_id") ? ((string) dictionary2["fb_id"]) : string.Empty;
                    string str4 = dictionary2.ContainsKey("player_uid") ? ((string) dictionary2["player_uid"]) : string.Empty;
                    FriendRecmdData data = new FriendRecmdData();
                    data.acc_id = str;
                    data.fb_uid = str3;
                    data.level = num2;
                    data.nickname = str2;
                    data.player_uid = str4;
                    data.role_id = num3;
                    // An acc_id on the ignore list is removed from the recommendation dictionary
                    // if present and is never added. Any other non-empty acc_id is stored, and a
                    // repeat overwrites the earlier one.
                    if (SingletonBase<PlayerData>.Instance.PlayerFriend.GetIgnoreRecmdList.Contains(data.acc_id) && SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataDic.ContainsKey(data.acc_id))
                    {
                        SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataDic.Remove(data.acc_id);
                    }
                    else if (!SingletonBase<PlayerData>.Instance.PlayerFriend.GetIgnoreRecmdList.Contains(data.acc_id) && !data.acc_id.Equals(string.Empty))
                    {
                        SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendRecmdDataDic[data.acc_id] = data;
                    }
                }
                // Event 14 is dispatched after the whole list is processed, even when the data
                // list is missing and nothing was added.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(14, new FriendEvent());
            }
        }

        private void OnGetRemindReply(int code, string json)
        {
            // Failure is ignored: nothing is logged and no event is dispatched.
            if (code != 0)
            {
            }
            else
            {
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                // A missing "open" key reads as false.
                bool flag = dictionary.ContainsKey("open") && ((bool) dictionary["open"]);
                SingletonBase<PlayerData>.Instance.PlayerFriend.SetFriendInvitationRemindFlag(flag);
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(15, new FriendEvent());
            }
        }

        private void OnReplyInvitationReply(int code, string json)
        {
            // The event is dispatched whether or not the reply succeeded, with the code as its
            // only argument, so listeners judge the result themselves.
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(11, new FriendEvent(new object[] { code }));
        }

        private void OnSendInvitationReply(int code, string json)
        {
            // As with replies to invitations, the code goes to listeners unchanged on success and
            // failure alike.
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(10, new FriendEvent(new object[] { code }));
        }
    }
}
