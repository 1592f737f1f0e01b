/*
 * Describes one chat partner, copied from a deserialized JsonChatPlayer plus a cooldown value
 * supplied by the caller. Everything except CDTime is read-only after construction, and the three
 * credit fields are folded into a new Credit object.
 */
using System.Collections.Generic;

namespace Game.Project.Data{
public class ChatPlayerInfo {
    
    public ChatPlayerInfo(JsonChatPlayer jsonChatPlayer, int cdTime) {
        Uid = jsonChatPlayer.uid;
        NickName = jsonChatPlayer.name;
        RoleId = jsonChatPlayer.role_id;
        IsRead = jsonChatPlayer.is_read;
        LastChatTime = jsonChatPlayer.last_chat_time;
        Credit = new Credit();
        Credit.Update(jsonChatPlayer.credit_type,jsonChatPlayer.payer_credit,jsonChatPlayer.payee_credit);
        CDTime = cdTime;
    }

    public string Uid { get; private set; }

    public int RoleId { get; private set; }

    public string NickName { get; private set; }

    public bool IsRead { get; private set; }

    public int LastChatTime { get; private set; }

    public int CDTime { get; set; }

    public Credit Credit { get; private set; }

    /// <summary>
    /// Field names match the payload keys. msg_content is kept here but is not copied into
    /// ChatPlayerInfo.
    /// </summary>
    public class JsonChatPlayer {
        public string uid;
        public string name;
        public int role_id;
        public bool is_read;
        public int last_chat_time;
        public List<string> msg_content;
        public int credit_type;
        public int payer_credit;
        public int payee_credit;
    }
}
}
