/*
 * Turns the server's social and notice messages into updates of the player's data singletons and
 * managers. These cover chat, chat lists, channel notices, rankings, VIP, mail count, message
 * boxes, activity events, the Lua command relay, the slot bonus game, phone verification, titles
 * and the bulletin board. Every message follows the same path: an RT class pops its arguments from
 * the Rpc in build and captures them in a closure. The sealed subclass's Invoke later parses any
 * JSON through SocialRpc.Parse or Newtonsoft and hands the result to a manager or PlayerData part,
 * usually followed by an event. ReplyEventSystem.Store is shared by ShowActUI and
 * ReplyEventSystem, so both messages fill the same event lists.
 */
namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Game.Core.Common;
    using Game.Core.Event;
    using Game.Core.Form;
    using Game.Core.Scene;
    using Game.Form.Row;
    using Game.Form.Table;
    using Game.Gui.Panel;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Definition;
    using Game.Project.Manager;
    using Game.Project.Player;
    using TitanUtil;

    static class SocialRpc
    {
        /// <summary>
        /// Parses a JSON object into a key-to-token map. An empty string or "[]", the form an empty
        /// object arrives in, gives an empty map, so callers can look up keys without null checks;
        /// anything else must be a JSON object.
        /// </summary>
        public static Dictionary<string, JToken> Parse(string json)
        {
            return string.IsNullOrEmpty(json) || json == "[]"
                ? new Dictionary<string, JToken>()
                : JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
        }
    }

    /// <summary>
    /// A chat line: uint32[0] = ChatType, string[0] = the line's JSON (ChatData).
    /// </summary>
    public class RecvChatRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // The command and the text each come from the first slot of their own list, since
            // uint32 and string slot numbers are independent.
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class RecvChat : RecvChatRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            // This ChatData serves the private and public branches; marquee and certificate lines
            // parse the text again into their own data types.
            var data = new ChatData(SocialRpc.Parse(p2));
            // Private, marquee and certificate lines each go to their own manager, and every other
            // type, including unknown ones, ends up in the public chat.
            if (p1 == ChatType.PRIVATE)
            {
                SingletonBase<ChatManager>.Instance.AddPrivateChatMessage(data);
            }
            else if (p1 == ChatType.MARQUEE)
            {
                SingletonBase<MarqueeManager>.Instance.AddMarqueeData(new MarqueeData(SocialRpc.Parse(p2)));
            }
            else if (p1 == ChatType.CERTIFICATE)
            {
                SingletonBase<CertificateManager>.Instance.Enqueue(new CertificateData(SocialRpc.Parse(p2)));
            }
            else
            {
                SingletonBase<ChatManager>.Instance.AddPublicChatMessage(data);
            }
        }
    }

    /// <summary>
    /// A public chat line relayed from the open chat room: string[0] = ChatData JSON.
    /// </summary>
    public class RecvChatFromRedisRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class RecvChatFromRedis : RecvChatFromRedisRT
    {
        protected override void Invoke(string p1)
        {
            // These lines skip any type check and always go to the public chat through a separate
            // ChatManager entry.
            SingletonBase<ChatManager>.Instance.AddPublicChatMessageFromRedis(new ChatData(SocialRpc.Parse(p1)));
        }
    }

    /// <summary>
    /// Chat command replies (to PlayerChatServerCmd): uint32[0] = command (2 player info,
    /// 4 player list, 6 list updated), string[0] = JSON.
    /// </summary>
    public class PlayerChatClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class PlayerChatClientCmd : PlayerChatClientCmdRT
    {
        /// <summary>
        /// 2: the player searched by name ({"result", "name", "credit_type", "payer_credit",
        /// "payee_credit"}), put up for the search popup when found (result 0); 4 and 6: the
        /// private chat list ({"list": [ChatPlayerInfo.JsonChatPlayer]}), each player keeping
        /// the send cool-down they had.
        /// </summary>
        protected override void Invoke(uint p1, string p2)
        {
            ChatManager chat = SingletonBase<ChatManager>.Instance;
            var data = SocialRpc.Parse(p2);
            switch (p1)
            {
                case 2:
                    // A reply without "result" counts as 1, so it is treated as not found and the
                    // stored search data stays as it was.
                    uint result = data.ContainsKey("result") ? (uint)data["result"] : 1;
                    if (result == 0)
                    {
                        chat.SearchPlayerName = (string)data["name"];
                        // The name and credit are stored before the event, so listeners read them
                        // from ChatManager; the event itself carries only the result.
                        chat.SearchPlayerCredit.Update((int)data["credit_type"], (int)data["payer_credit"], (int)data["payee_credit"]);
                    }
                    chat.Event.Dispatch(ChatEventType.GetSearchPlayerInfo, new ChatEvent(result));
                    return;
                case 4:
                case 6:
                    var list = new List<ChatPlayerInfo>();
                    JToken players;
                    // Without a "list" key, the player list is replaced by an empty one.
                    if (data.TryGetValue("list", out players))
                    {
                        foreach (var p in players.ToObject<List<ChatPlayerInfo.JsonChatPlayer>>())
                        {
                            // Players are matched by name against the previous list so that a
                            // running send cool-down survives the refresh; a new name starts at 0.
                            ChatPlayerInfo had = chat.GetPlayerInfo(p.name);
                            list.Add(new ChatPlayerInfo(p, had != null ? had.CDTime : 0));
                        }
                    }
                    // The whole list is replaced, so players missing from the reply drop out.
                    chat.SetPlayerInfoList(list);
                    // Command 4 answers a request for the list and 6 is a pushed change; both
                    // store the list the same way and differ only in the event raised.
                    chat.Event.Dispatch(p1 == 4 ? ChatEventType.GetChatPlayerList : ChatEventType.UpdateChatPlayerList, new ChatEvent());
                    return;
                default:
                    Log.Warn("PlayerChatClientCmd: no process for cmd {0}: {1}", p1, p2);
                    return;
            }
        }
    }

    /// <summary>
    /// Channel notice: uint32[0] = command, string[0] = JSON; a text notice (key "msg") goes to
    /// the public chat as a system line.
    /// </summary>
    public class PlayerChannelClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class PlayerChannelClientCmd : PlayerChannelClientCmdRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            var data = SocialRpc.Parse(p2);
            JToken strId;
            // Only a notice carrying a "str_id" number is shown, as a localized string id in the
            // public chat; any other notice is just logged at debug level.
            if (data.TryGetValue("str_id", out strId))
            {
                SingletonBase<ChatManager>.Instance.AddPublicNoticeMessage((int)strId);
                return;
            }
            Log.Debug("channel cmd {0}: {1}", p1, p2);
        }
    }

    /// <summary>
    /// Ranking replies (to RankingServerCmd): sint32[0] = RankingRpcCmd reply, string[0] = JSON.
    /// </summary>
    public class RankingClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // The command is a signed 32-bit value here, read from the sint32 list, unlike the
            // uint32 commands of the other messages.
            int p1 = RpcUtil.pop_sint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(int p1, string p2)
        {
        }
    }

    public sealed class RankingClientCmd : RankingClientCmdRT
    {
        protected override void Invoke(int p1, string p2)
        {
            // PlayerRanking decodes the reply itself from the command and the JSON.
            SingletonBase<PlayerData>.Instance.PlayerRanking.OnReply(p1, p2);
        }
    }

    /// <summary>
    /// VIP notice: uint32[0] = command (1 rank changed), [1] = VIP rank, [2] = VIP deadline.
    /// </summary>
    public class PlayerVipClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class PlayerVipClientCmd : PlayerVipClientCmdRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            var info = SingletonBase<PlayerData>.Instance.Info;
            // Rank and deadline are stored before the event, and the command is passed in the
            // event so listeners can tell what kind of change it was.
            info.VipRank = (int)p2;
            info.VipDeadline = (int)p3;
            info.Event.Dispatch(InfoEventType.RefreshVip, new InfoEvent(p1));
        }
    }

    /// <summary>
    /// Unread mail count: uint32[0].
    /// </summary>
    public class MessageCountRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MessageCount : MessageCountRT
    {
        protected override void Invoke(uint p1)
        {
            // Only the stored count changes; no event is raised here.
            SingletonBase<PlayerData>.Instance.Message.Count = p1;
        }
    }

    /// <summary>
    /// A message box from the server: string[0] = text.
    /// </summary>
    public class ShowMessageRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class ShowMessage : ShowMessageRT
    {
        protected override void Invoke(string p1)
        {
            // The text is shown as sent, with no lookup of a string id.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(p1);
        }
    }

    /// <summary>
    /// A tip line: uint32[0] = string id (0: use the text), string[0] = text; shown in the public
    /// chat as a notice.
    /// </summary>
    public class ShowTipsRpcRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class ShowTipsRpc : ShowTipsRpcRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            // A nonzero id is shown as a localized notice in the public chat and the text is
            // ignored. With 0, the raw text goes to a message box instead.
            if (p1 != 0)
            {
                SingletonBase<ChatManager>.Instance.AddPublicNoticeMessage((int)p1);
            }
            else
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(p2);
            }
        }
    }

    /// <summary>
    /// Activity UI notice: string[0] = JSON {"event_id": n, "value": n, "status": n, "remind": b,
    /// "finish": b}; stored in the player's events.
    /// </summary>
    public class ShowActUIRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class ShowActUI : ShowActUIRT
    {
        protected override void Invoke(string p1)
        {
            // Uses the event system's storing, so an activity push updates the same lists as a
            // reply.
            ReplyEventSystem.Store(p1);
        }
    }

    /// <summary>
    /// Event system replies (to EventSystemRequest): uint32[0] = EventRequestType, [1] = result,
    /// string[0] = events {"id": {"value", "status", "remind", "finish"}}.
    /// </summary>
    public class ReplyEventSystemRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            // The text is string slot 0 even though the numbers take uint32 slots 0 and 1.
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3)
        {
        }
    }

    public sealed class ReplyEventSystem : ReplyEventSystemRT
    {
        /// <summary>
        /// Merges the events of one JSON map into PlayerEventList and rebuilds the panel's design
        /// rows from the same map.
        /// </summary>
        internal static void Store(string json)
        {
            var eventInfo = SingletonBase<PlayerData>.Instance.EventInfo;
            var events = eventInfo.PlayerEventList;
            // the panel lists the design rows of the player's events, by rank
            var rows = new List<EventDesignData>();
            var table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventDesignTable>();
            foreach (var kv in SocialRpc.Parse(json))
            {
                JToken v = kv.Value;
                // Keys are event ids written as text, and a non-numeric key makes Convert.ToInt32
                // throw and ends the loop.
                int id = Convert.ToInt32(kv.Key);
                // Indexer assignment replaces an entry with the same id instead of throwing. A
                // missing field falls back to 0 or false, so {"12": {"value": 3}} stores event 12
                // with value 3, status 0, no remind and not finished.
                events[id] = new EventData(id, (int?)v["value"] ?? 0, (int?)v["status"] ?? 0, (bool?)v["remind"] ?? false, (bool?)v["finish"] ?? false);
                // Ids with no design row are kept in PlayerEventList but left off the panel list.
                EventDesignData row = table.GetDesignData(id);
                if (row != null)
                {
                    rows.Add(row);
                }
            }
            rows.Sort((a, b) => a.rank.CompareTo(b.rank));
            // The panel list is replaced with only this message's rows, while PlayerEventList
            // keeps entries from earlier messages.
            eventInfo.EventDataList = rows;
        }

        protected override void Invoke(uint p1, uint p2, string p3)
        {
            var eventInfo = SingletonBase<PlayerData>.Instance.EventInfo;
            // Data is stored only on result 0, but the event below is raised for every result with
            // the code in it.
            if (p2 == 0)
            {
                Store(p3);
            }
            // request 1 lists the events, others claim a reward
            eventInfo.Event.Dispatch(p1 == 1 ? EventInfoEventType.ReplyEventList : EventInfoEventType.ReplyGetReward, new EventInfoEvent(p2));
        }
    }

    /// <summary>
    /// Server-side Lua command: uint32[0] = S2C_LUA_PROTOCOL, [1] = number, string[0] = text,
    /// uint32[2] = numbers, string[1] = texts (the layout of C2SLuaCmd).
    /// </summary>
    public class S2CLuaCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            // Numbers use slot 0 for the command, slot 1 for the single number and slot 2 for the
            // array; texts use slot 0 for the single text and slot 1 for the array.
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            List<uint> p4 = RpcUtil.pop_uint32_array(r, 2);
            List<string> p5 = RpcUtil.pop_string_array(r, 1);
            return () => this.Invoke(p1, p2, p3, p4, p5);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3, List<uint> p4, List<string> p5)
        {
        }
    }

    public sealed class S2CLuaCmd : S2CLuaCmdRT
    {
        protected override void Invoke(uint p1, uint p2, string p3, List<uint> p4, List<string> p5)
        {
            // All handling, logging and state changes for the command happen in
            // LuaRpcReceiver.Receive.
            LuaRpcReceiver.Receive(p1, p2, p3, p4, p5);
        }
    }

    /// <summary>
    /// Scratch card command: uint32[0] = command, string[0] = JSON; the card's result arrives as
    /// money and item pushes, this only records it.
    /// </summary>
    public class ScratchCardClientCmdRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class ScratchCardClientCmd : ScratchCardClientCmdRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            // The command is only logged, and no player state changes here.
            Log.Info("scratch card cmd {0}: {1}", p1, p2);
        }
    }

    /// <summary>
    /// Slot bonus game step: sint32[0] = step (PanelSlot1Bonus1.Slot1Bonus1EventType), sint32[1] =
    /// numbers (round, result, choice / success), string[0] = text; raised on the open bonus
    /// panel.
    /// </summary>
    public class BonusGameRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);
            List<int> p2 = RpcUtil.pop_sint32_array(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(int p1, List<int> p2, string p3)
        {
        }
    }

    public sealed class BonusGame : BonusGameRT
    {
        protected override void Invoke(int p1, List<int> p2, string p3)
        {
            PanelSlot1Bonus1.Slot1Bonus1Event e;
            // p1 picks how the event is built and is also the key it is dispatched under.
            switch (p1)
            {
                case PanelSlot1Bonus1.Slot1Bonus1EventType.Prepare:
                case PanelSlot1Bonus1.Slot1Bonus1EventType.MMTalk:
                    e = new PanelSlot1Bonus1.Slot1Bonus1Event(p3);
                    break;
                case PanelSlot1Bonus1.Slot1Bonus1EventType.TotalResult:
                    // The success flag is true when the first number is nonzero, and an empty list
                    // counts as false.
                    e = new PanelSlot1Bonus1.Slot1Bonus1Event(p2.Count > 0 && p2[0] != 0);
                    break;
                default:
                    // Other steps pass their numbers boxed and in order, so p2 = {2, 1, 0} arrives
                    // as args[0] = 2, args[1] = 1, args[2] = 0.
                    var args = new object[p2.Count];
                    for (int i = 0; i < p2.Count; i++)
                    {
                        args[i] = p2[i];
                    }
                    e = new PanelSlot1Bonus1.Slot1Bonus1Event(args);
                    break;
            }
            // The event is built first and the panel is looked up afterwards. FindObjectOfType
            // finds only an active panel, so a step that arrives while no panel is open is logged
            // and dropped.
            var panel = UnityEngine.Object.FindObjectOfType<PanelSlot1Bonus1>();
            if (panel == null)
            {
                Log.Warn("bonus game step {0} with no bonus panel open", p1);
                return;
            }
            // Listeners on the panel's own dispatcher are keyed by the step id p1.
            panel.RpcEventDispatcher.Dispatch(p1, e);
        }
    }

    /// <summary>
    /// Phone verification answer: uint32[0] = request type, [1] = result (0 done), [2] = last
    /// verify time.
    /// </summary>
    public class TelephoneIdentifyInfoReplyRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class TelephoneIdentifyInfoReply : TelephoneIdentifyInfoReplyRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            // Success only sets the bound flag, which is never cleared here; a failure is only
            // logged with the request type and the code.
            if (p2 == 0)
            {
                SingletonBase<PlayerData>.Instance.Info.TelephoneIdentifyIsBind = true;
            }
            else
            {
                Log.Warn("telephone identify request {0} failed: {1}", p1, p2);
            }
        }
    }

    /// <summary>
    /// Title replies (to TitleSystemRequest): uint32[0] = command, [1] = title in use, string[0] =
    /// titles {"id": state}, string[1] = new titles [id].
    /// </summary>
    public class ReplyTitleSystemRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            string p4 = RpcUtil.pop_string(r, 1);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(uint p1, uint p2, string p3, string p4)
        {
        }
    }

    public sealed class ReplyTitleSystem : ReplyTitleSystemRT
    {
        protected override void Invoke(uint p1, uint p2, string p3, string p4)
        {
            var titles = SingletonBase<PlayerData>.Instance.TitleInfo;
            // The title in use and both lists are replaced wholesale, then one refresh event
            // carries the command.
            titles.InUseTitleId = (int)p2;
            // The title map arrives as {"id": state}, and an empty string or "[]" gives an empty
            // map.
            titles.PlayerTitleList = string.IsNullOrEmpty(p3) || p3 == "[]"
                ? new Dictionary<int, int>()
                : JsonConvert.DeserializeObject<Dictionary<int, int>>(p3);
            // The new-title list is taken as empty for an empty string or "{}"; anything else is
            // read as an array of ids.
            titles.PlayerNewTitles = string.IsNullOrEmpty(p4) || p4 == "{}"
                ? new List<int>()
                : JsonConvert.DeserializeObject<List<int>>(p4);
            SingletonBase<PlayerData>.Instance.Info.Event.Dispatch(InfoEventType.RefreshTitle, new InfoEvent(p1));
        }
    }

    /// <summary>
    /// Bulletin board page: uint32[0] = page, string[0] = [{"id", "title", "content", "start",
    /// "end"}].
    /// </summary>
    public class ReplyGetBulletinBoardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class ReplyGetBulletinBoard : ReplyGetBulletinBoardRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            var list = new List<BulletinBoardData>();
            if (!string.IsNullOrEmpty(p2) && p2 != "[]")
            {
                // Each entry is read field by field in array order, so the stored list keeps the
                // server's order.
                foreach (JToken b in JArray.Parse(p2))
                {
                    list.Add(new BulletinBoardData((int)b["id"], (string)b["title"], (string)b["content"], (int)b["start"], (int)b["end"]));
                }
            }
            // The page number is passed along with the list, and an empty reply stores an empty
            // list for that page.
            SingletonBase<BulletinBoardManager>.Instance.SetPageData(p1, list);
        }
    }
}
