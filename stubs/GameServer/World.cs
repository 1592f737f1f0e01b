using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One player account and its game state, kept in memory.
    /// </summary>
    public sealed partial class Player
    {
        public string Auid;
        public string Acc;
        public string Duid;
        public string Pwd;
        public string Nickname = string.Empty;
        public uint Level = 1;
        public uint Experience;
        public double Gold = 10000;
        public double PrepaidGold;
        public double Bonus;
        public uint VipRank;
        public uint RoleId = 1;
        public uint ClothNo = 1;
        public uint LastLoginTime;
        public uint Platform = 1;
        public uint TitleInUse;
        public bool PlayedToday;
        public bool DownloadRewardTaken;
        public uint Machine;
        public uint BackpackCapacity = 50;
        public Dictionary<uint, uint> Items = new Dictionary<uint, uint>();
        public uint LastDailyReward;
        public uint DailyRewardCount;
        public uint NextBankruptcyProtect;
        public JObject Events = new JObject();
        public Rewards Rewards = new Rewards();
        public int Device;
    }

    /// <summary>
    /// All accounts, their login tokens and the next ids; shared by the web API and the TCP side.
    /// </summary>
    public sealed class World
    {
        readonly object _lock = new object();
        readonly Dictionary<string, Player> _byAuid = new Dictionary<string, Player>();
        readonly Dictionary<string, Player> _byAcc = new Dictionary<string, Player>();
        readonly Dictionary<string, Player> _byDuid = new Dictionary<string, Player>();
        readonly Dictionary<string, Player> _byMarsToken = new Dictionary<string, Player>();
        readonly Dictionary<string, Player> _byToken = new Dictionary<string, Player>();
        int _nextAuid = 100001;

        /// <summary>The mahjong tables and races.</summary>
        public readonly MjHall Mahjong = new MjHall();

        /// <summary>
        /// The games of the platform lobby: platform id (2 mahjong, 3 slot1, 4 slot2, 5 derby) ->
        /// [status (1 open, 2 maintenance, 3 coming soon, 4 new, 5 hot), racing, jackpot, the
        /// least gold to enter, item limit]. Lock it to change it.
        /// </summary>
        public readonly SortedDictionary<uint, long[]> Platforms = new SortedDictionary<uint, long[]>
        {
            { 2, new long[] { 1, 0, 0, 0, 0 } },
            { 3, new long[] { 1, 0, 0, 0, 0 } },
            { 4, new long[] { 1, 0, 0, 0, 0 } },
            { 5, new long[] { 1, 0, 0, 0, 0 } },
        };

        /// <summary>The machines and jackpots of the slot games.</summary>
        public readonly SlotRooms Slots = new SlotRooms();
        /// <summary>
        /// The operator's switches and notices.
        /// </summary>
        public readonly SystemState Admin = new SystemState();

        /// <summary>
        /// The gold transfers between players.
        /// </summary>
        public readonly BankBook Bank = new BankBook();

        /// <summary>
        /// What a new account starts with: gold and VIP rank.
        /// </summary>
        public double StartGold = 10000;
        public uint StartVipRank;

        /// <summary>
        /// Mail, friendships, Facebook invites and the private chat lists.
        /// </summary>
        public readonly SocialState Social = new SocialState();

        /// <summary>The derby's rounds.</summary>
        public readonly DerbyTrack Derby = new DerbyTrack();

        /// <summary>
        /// The sign-in service's accounts, player id -> account as the sign-in stand-in keeps it
        /// (web mars/accounts), here for every player on this machine. Lock it to use it.
        /// </summary>
        public readonly JObject MarsAccounts = new JObject();

        public static uint Now
        {
            get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        static string RandomText(int bytes)
        {
            var b = new byte[bytes];
            RandomNumberGenerator.Fill(b);
            return Convert.ToHexString(b).ToLowerInvariant();
        }

        Player Create(string duid)
        {
            var p = new Player();
            p.Auid = (_nextAuid++).ToString();
            p.Acc = "acc" + p.Auid;
            p.Duid = duid ?? string.Empty;
            p.Gold = StartGold;
            p.VipRank = StartVipRank;
            _byAuid[p.Auid] = p;
            _byAcc[p.Acc] = p;
            if (!string.IsNullOrEmpty(p.Duid) && !_byDuid.ContainsKey(p.Duid))
            {
                _byDuid[p.Duid] = p;
            }
            return p;
        }

        /// <summary>
        /// The account of a device (LoginAccCreate): found, or made on first use.
        /// </summary>
        public Player AccountOfDevice(string duid)
        {
            lock (_lock)
            {
                Player p;
                if (!string.IsNullOrEmpty(duid) && _byDuid.TryGetValue(duid, out p))
                {
                    return p;
                }
                return Create(duid);
            }
        }

        public Player ByAuid(string auid)
        {
            lock (_lock)
            {
                Player p;
                return auid != null && _byAuid.TryGetValue(auid, out p) ? p : null;
            }
        }

        public Player ByAcc(string acc)
        {
            lock (_lock)
            {
                Player p;
                return acc != null && _byAcc.TryGetValue(acc, out p) ? p : null;
            }
        }

        /// <summary>
        /// The account a sign-in SDK token stands for: the same token finds the same account.
        /// </summary>
        public Player AccountOfMarsToken(string marsToken, string duid)
        {
            lock (_lock)
            {
                Player p;
                // the sign-in's token names its player id ("mars1:<id>"): that id is the account
                int cut = marsToken.IndexOf(':');
                if (_byMarsToken.TryGetValue(marsToken, out p) || (cut >= 0 && _byAcc.TryGetValue(marsToken.Substring(cut + 1), out p)))
                {
                    _byMarsToken[marsToken] = p;
                    return p;
                }
                p = Create(duid);
                if (cut >= 0)
                {
                    _byAcc.Remove(p.Acc);
                    p.Acc = marsToken.Substring(cut + 1);
                    _byAcc[p.Acc] = p;
                }
                _byMarsToken[marsToken] = p;
                return p;
            }
        }

        /// <summary>
        /// A fresh password for the account (PasswordCreate).
        /// </summary>
        public string NewPassword(Player p)
        {
            lock (_lock)
            {
                p.Pwd = RandomText(6);
                return p.Pwd;
            }
        }

        /// <summary>
        /// A one-time session token for the game TCP login.
        /// </summary>
        public string NewToken(Player p)
        {
            lock (_lock)
            {
                string token = RandomText(16);
                _byToken[token] = p;
                return token;
            }
        }

        /// <summary>
        /// The player a TCP login names: a token from the web API (valid for reconnects too), or
        /// an account name with its password (a new name with a password opens an account).
        /// </summary>
        public Player Authenticate(string username, string password)
        {
            lock (_lock)
            {
                Player p;
                if (username == null)
                {
                    return null;
                }
                if (_byToken.TryGetValue(username, out p))
                {
                    return p;
                }
                if (_byAcc.TryGetValue(username, out p))
                {
                    return !string.IsNullOrEmpty(p.Pwd) && p.Pwd == password ? p : null;
                }
                if (username.Length > 0 && !string.IsNullOrEmpty(password))
                {
                    // an account name not seen before, with a password (the editor login): the
                    // first login opens the account
                    p = Create(null);
                    _byAcc.Remove(p.Acc);
                    p.Acc = username;
                    p.Pwd = password;
                    _byAcc[p.Acc] = p;
                    return p;
                }
                return null;
            }
        }

        /// <summary>
        /// Every player, for rankings.
        /// </summary>
        public List<Player> AllPlayers()
        {
            lock (_lock)
            {
                return new List<Player>(_byAuid.Values);
            }
        }

        public void Lock(Action act)
        {
            lock (_lock)
            {
                act();
            }
        }
    }
}
