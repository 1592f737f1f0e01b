using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// One mail in a player's mailbox: an operator's mail or one sent to the player, with at
    /// most one attachment (an item id of the item table and its amount).
    /// </summary>
    public sealed class Mail
    {
        public string Uid;
        public int FormatId = 1;
        public string Subject;
        public string Content;
        public string Sender = string.Empty;
        public uint Time;
        public uint ValidTime = 30 * 86400;
        public uint ItemId;
        public uint Amount;
    }

    /// <summary>
    /// One player in another's private chat list: when they last talked and whether the last
    /// line was read.
    /// </summary>
    public sealed class ChatContact
    {
        public Player Other;
        public bool Read = true;
        public uint LastChat;
    }

    /// <summary>
    /// The players' social state, kept in memory: mailboxes (and the operator's mails each
    /// player gets once), friendships and friend invitations, Facebook ids and who joined on
    /// whose Facebook invite (with the invite missions' rewards taken), and the private chat
    /// lists. Every member locks the state.
    /// </summary>
    public sealed class SocialState
    {
        readonly object _lock = new object();
        int _nextMail = 1;
        readonly List<Mail> _operatorMails = new List<Mail>();
        readonly Dictionary<Player, List<Mail>> _mail = new Dictionary<Player, List<Mail>>();
        readonly Dictionary<Player, int> _operatorMailsGot = new Dictionary<Player, int>();
        readonly Dictionary<Player, HashSet<Player>> _friends = new Dictionary<Player, HashSet<Player>>();
        // invited player -> who invited them, oldest first
        readonly Dictionary<Player, List<Player>> _invitations = new Dictionary<Player, List<Player>>();
        readonly Dictionary<Player, string> _fbIds = new Dictionary<Player, string>();
        // inviter -> the players who joined on their Facebook invite
        readonly Dictionary<Player, List<Player>> _invitees = new Dictionary<Player, List<Player>>();
        readonly HashSet<string> _missionRewardsTaken = new HashSet<string>();
        readonly Dictionary<Player, int> _fbInvitesSent = new Dictionary<Player, int>();
        readonly Dictionary<Player, List<ChatContact>> _chatLists = new Dictionary<Player, List<ChatContact>>();

        /// <summary>
        /// Puts up an operator's mail "subject|content[|item:amount]": every player finds it in
        /// their mailbox once.
        /// </summary>
        public Mail AddOperatorMail(string text)
        {
            string[] f = text.Split('|');
            var m = new Mail { Subject = f[0], Content = f.Length > 1 ? f[1] : f[0] };
            if (f.Length > 2)
            {
                string[] a = f[2].Split(':');
                m.ItemId = uint.Parse(a[0]);
                m.Amount = a.Length > 1 ? uint.Parse(a[1]) : 1;
            }
            lock (_lock)
            {
                m.Time = World.Now;
                _operatorMails.Add(m);
            }
            return m;
        }

        /// <summary>
        /// Sends a mail to one player; answers it with its uid set.
        /// </summary>
        public Mail SendMail(Player to, Mail m)
        {
            lock (_lock)
            {
                m.Uid = "m" + _nextMail++;
                if (m.Time == 0)
                {
                    m.Time = World.Now;
                }
                Box(to).Add(m);
                return m;
            }
        }

        List<Mail> Box(Player p)
        {
            List<Mail> box;
            if (!_mail.TryGetValue(p, out box))
            {
                _mail[p] = box = new List<Mail>();
            }
            int got;
            _operatorMailsGot.TryGetValue(p, out got);
            for (; got < _operatorMails.Count; got++)
            {
                Mail o = _operatorMails[got];
                box.Add(new Mail
                {
                    Uid = "m" + _nextMail++, FormatId = o.FormatId, Subject = o.Subject, Content = o.Content,
                    Sender = o.Sender, Time = o.Time, ValidTime = o.ValidTime, ItemId = o.ItemId, Amount = o.Amount,
                });
            }
            _operatorMailsGot[p] = got;
            box.RemoveAll(m => m.Time + m.ValidTime <= World.Now);
            return box;
        }

        /// <summary>
        /// The player's mails still valid, oldest first.
        /// </summary>
        public List<Mail> Mailbox(Player p)
        {
            lock (_lock)
            {
                return new List<Mail>(Box(p));
            }
        }

        /// <summary>
        /// Takes a mail out of the player's mailbox; null when it is not there (any more).
        /// </summary>
        public Mail TakeMail(Player p, string uid)
        {
            lock (_lock)
            {
                List<Mail> box = Box(p);
                Mail m = box.Find(x => x.Uid == uid);
                if (m != null)
                {
                    box.Remove(m);
                }
                return m;
            }
        }

        /// <summary>
        /// Puts a mail back (its attachment could not be given).
        /// </summary>
        public void ReturnMail(Player p, Mail m)
        {
            lock (_lock)
            {
                Box(p).Add(m);
            }
        }

        HashSet<Player> FriendSet(Player p)
        {
            HashSet<Player> set;
            if (!_friends.TryGetValue(p, out set))
            {
                _friends[p] = set = new HashSet<Player>();
            }
            return set;
        }

        public List<Player> Friends(Player p)
        {
            lock (_lock)
            {
                return FriendSet(p).ToList();
            }
        }

        public bool AreFriends(Player a, Player b)
        {
            lock (_lock)
            {
                return FriendSet(a).Contains(b);
            }
        }

        /// <summary>
        /// Makes the two friends; the invitations between them are settled.
        /// </summary>
        public void MakeFriends(Player a, Player b)
        {
            lock (_lock)
            {
                FriendSet(a).Add(b);
                FriendSet(b).Add(a);
                InvitationList(a).Remove(b);
                InvitationList(b).Remove(a);
            }
        }

        public bool EndFriendship(Player a, Player b)
        {
            lock (_lock)
            {
                FriendSet(b).Remove(a);
                return FriendSet(a).Remove(b);
            }
        }

        List<Player> InvitationList(Player to)
        {
            List<Player> list;
            if (!_invitations.TryGetValue(to, out list))
            {
                _invitations[to] = list = new List<Player>();
            }
            return list;
        }

        /// <summary>
        /// Who invited the player to be friends, oldest first.
        /// </summary>
        public List<Player> Invitations(Player to)
        {
            lock (_lock)
            {
                return new List<Player>(InvitationList(to));
            }
        }

        /// <summary>
        /// Adds an invitation from one player to another; false when one is already waiting.
        /// </summary>
        public bool Invite(Player from, Player to)
        {
            lock (_lock)
            {
                List<Player> list = InvitationList(to);
                if (list.Contains(from))
                {
                    return false;
                }
                list.Add(from);
                return true;
            }
        }

        /// <summary>
        /// Takes an invitation away; false when it is not there (any more).
        /// </summary>
        public bool TakeInvitation(Player from, Player to)
        {
            lock (_lock)
            {
                return InvitationList(to).Remove(from);
            }
        }

        public string FbId(Player p)
        {
            lock (_lock)
            {
                return p.FbUid;
            }
        }

        public void SetFbId(Player p, string fbId)
        {
            lock (_lock)
            {
                p.FbUid = fbId ?? string.Empty;
                _fbIds[p] = p.FbUid;
            }
        }

        /// <summary>
        /// The players whose Facebook id is in the list.
        /// </summary>
        public List<Player> ByFbIds(IEnumerable<string> fbIds)
        {
            lock (_lock)
            {
                var ids = new HashSet<string>(fbIds.Where(id => !string.IsNullOrEmpty(id)));
                return _fbIds.Where(kv => ids.Contains(kv.Value)).Select(kv => kv.Key).ToList();
            }
        }

        /// <summary>
        /// The players who joined on the inviter's Facebook invite, in the order they joined.
        /// </summary>
        public List<Player> Invitees(Player inviter)
        {
            lock (_lock)
            {
                List<Player> list;
                return _invitees.TryGetValue(inviter, out list) ? new List<Player>(list) : new List<Player>();
            }
        }

        /// <summary>
        /// Records that the invitee joined on the inviter's invite (a player joins on one invite
        /// only, and on no more than max); false when not recorded.
        /// </summary>
        public bool AddInvitee(Player inviter, Player invitee, int max)
        {
            lock (_lock)
            {
                if (inviter == invitee || _invitees.Values.Any(l => l.Contains(invitee)))
                {
                    return false;
                }
                List<Player> list;
                if (!_invitees.TryGetValue(inviter, out list))
                {
                    _invitees[inviter] = list = new List<Player>();
                }
                if (list.Count >= max)
                {
                    return false;
                }
                list.Add(invitee);
                return true;
            }
        }

        static string RewardKey(Player inviter, Player invitee, int mission)
        {
            return inviter.Auid + "/" + invitee.Auid + "/" + mission;
        }

        public bool MissionRewardTaken(Player inviter, Player invitee, int mission)
        {
            lock (_lock)
            {
                return _missionRewardsTaken.Contains(RewardKey(inviter, invitee, mission));
            }
        }

        /// <summary>
        /// Marks the reward taken; false when it was taken before.
        /// </summary>
        public bool TakeMissionReward(Player inviter, Player invitee, int mission)
        {
            lock (_lock)
            {
                return _missionRewardsTaken.Add(RewardKey(inviter, invitee, mission));
            }
        }

        /// <summary>
        /// Counts one more Facebook invite the player sent; answers the count.
        /// </summary>
        public int CountFbInvite(Player p)
        {
            lock (_lock)
            {
                int n;
                _fbInvitesSent.TryGetValue(p, out n);
                _fbInvitesSent[p] = ++n;
                return n;
            }
        }

        List<ChatContact> ChatListOf(Player p)
        {
            List<ChatContact> list;
            if (!_chatLists.TryGetValue(p, out list))
            {
                _chatLists[p] = list = new List<ChatContact>();
            }
            return list;
        }

        /// <summary>
        /// The player's private chat list, most recent first (copies).
        /// </summary>
        public List<ChatContact> ChatList(Player p)
        {
            lock (_lock)
            {
                return ChatListOf(p).OrderByDescending(c => c.LastChat)
                    .Select(c => new ChatContact { Other = c.Other, Read = c.Read, LastChat = c.LastChat }).ToList();
            }
        }

        /// <summary>
        /// Puts the other player in the owner's chat list (or finds them there) and sets whether
        /// its last line is read; a line sets the time of the last chat.
        /// </summary>
        public void Contact(Player owner, Player other, bool read, bool line)
        {
            lock (_lock)
            {
                List<ChatContact> list = ChatListOf(owner);
                ChatContact c = list.Find(x => x.Other == other);
                if (c == null)
                {
                    list.Add(c = new ChatContact { Other = other });
                }
                c.Read = read;
                if (line)
                {
                    c.LastChat = World.Now;
                }
            }
        }
    }
}
