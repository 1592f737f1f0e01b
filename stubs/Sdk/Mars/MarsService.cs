// Stand-in for the Mars account service that the sign-in SDK talks to (not the real service): the
// accounts it would keep (player id, password, Facebook binding, phone binding, nickname) are kept by
// the service at the URL the game set (the stand-in server's mars/accounts), so every player on this
// machine reaches them, and with the device's part in a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

namespace com.telveza.mars
{
    internal sealed class MarsAccount
    {
        public string PlayerId = string.Empty;
        public string Password = string.Empty;
        public string FacebookUid = string.Empty;
        public string Nickname = string.Empty;
        public int PasswordFails;
        public long LockedUntil;

        public string Phone = string.Empty;
        public bool PhoneBound;
        public int BindFailHistory;
        public int BindFailToday;
        public string BindFailDay = string.Empty;
        public long BindFailTime;
        public string Code = string.Empty;
        public string CodePhone = string.Empty;
        public long CodeExpiry;
        public long PassUntil;
    }

    internal sealed class MarsDevice
    {
        public string GuestPlayerId = string.Empty;
        public string SysPlayerId = string.Empty;
        public string FacebookUid = string.Empty;
    }

    internal sealed class MarsStore
    {
        public Dictionary<string, MarsAccount> Accounts = new Dictionary<string, MarsAccount>();
        public Dictionary<string, MarsDevice> Devices = new Dictionary<string, MarsDevice>();
    }

    internal static class MarsService
    {
        public const string FILE_NAME = "mars_sdk.json";
        public const int MAX_PASSWORD_FAILS = 5;
        public const int PASSWORD_LOCK_SECONDS = 600;

        private static readonly JsonSerializerOptions _json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        private static readonly JsonSerializerOptions _wire = new JsonSerializerOptions { IncludeFields = true };
        private static MarsStore _store;
        private static string _storePath;
        // each account as the service last had it, by player id
        private static readonly Dictionary<string, string> _synced = new Dictionary<string, string>();

        /// <summary>Player id of the account signed in during this run, empty before any login.</summary>
        public static string CurrentPlayerId = string.Empty;

        public static string ServiceUrl = string.Empty;

        private static string StorePath
        {
            get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
        }

        public static MarsStore Store
        {
            get
            {
                string path = StorePath;
                if (_store == null || _storePath != path)
                {
                    _storePath = path;
                    _store = null;
                    _synced.Clear();
                    if (File.Exists(path))
                    {
                        try
                        {
                            _store = JsonSerializer.Deserialize<MarsStore>(File.ReadAllText(path), _json);
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning("[Mars] account file unreadable, starting empty: " + e.Message);
                        }
                    }
                    if (_store == null)
                        _store = new MarsStore();
                }
                return _store;
            }
        }

        /// <summary>Keeps the store in its file, and the accounts changed here with the service.</summary>
        public static void Save()
        {
            string path = StorePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Store, _json));
            var changed = new Dictionary<string, MarsAccount>();
            foreach (KeyValuePair<string, MarsAccount> account in Store.Accounts)
            {
                string json = JsonSerializer.Serialize(account.Value, _wire), synced;
                if (!_synced.TryGetValue(account.Key, out synced) || synced != json)
                    changed[account.Key] = account.Value;
            }
            if (changed.Count == 0 || string.IsNullOrEmpty(ServiceUrl))
                return;
            try
            {
                Accounts(new FormUrlEncodedContent(new Dictionary<string, string> { { "accounts", JsonSerializer.Serialize(changed, _wire) } }));
            }
            catch (Exception e)
            {
                Debug.LogWarning("[Mars] accounts not kept by the service " + ServiceUrl + ": " + (e.InnerException ?? e).Message);
            }
        }

        /// <summary>
        /// The service's accounts (a POST gives it those changed here first): one it has changed since
        /// this player last looked replaces the one here.
        /// </summary>
        private static void Accounts(HttpContent changed)
        {
            MarsStore store = Store; // first: the saves of another player make their store, filled from the service
            using (HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) })
            {
                HttpResponseMessage answer = changed == null ? http.GetAsync(ServiceUrl + "accounts").Result : http.PostAsync(ServiceUrl + "accounts", changed).Result;
                string text = answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
                foreach (KeyValuePair<string, MarsAccount> account in JsonSerializer.Deserialize<Dictionary<string, MarsAccount>>(text, _wire))
                {
                    string json = JsonSerializer.Serialize(account.Value, _wire), synced;
                    MarsAccount mine;
                    if ((!_synced.TryGetValue(account.Key, out synced) || synced != json)
                        && (!store.Accounts.TryGetValue(account.Key, out mine) || JsonSerializer.Serialize(mine, _wire) != json))
                        store.Accounts[account.Key] = account.Value;
                    _synced[account.Key] = json;
                }
            }
        }

        /// <summary>
        /// The sign-in service is reached at ServiceUrl (the one the game sets) before each login, as
        /// the real SDK's calls go there, and its accounts are brought here. Null when it answers,
        /// else why not.
        /// </summary>
        public static string Unreachable()
        {
            Uri uri;
            if (string.IsNullOrEmpty(ServiceUrl) || !Uri.TryCreate(ServiceUrl, UriKind.Absolute, out uri))
                return null;
            try
            {
                Accounts(null);
                return null;
            }
            catch (Exception e)
            {
                return (e.InnerException ?? e).Message;
            }
        }

        public static string DeviceId
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        public static MarsDevice Device
        {
            get
            {
                MarsDevice device;
                if (!Store.Devices.TryGetValue(DeviceId, out device))
                {
                    device = new MarsDevice();
                    Store.Devices[DeviceId] = device;
                }
                return device;
            }
        }

        public static MarsAccount Find(string playerId)
        {
            MarsAccount account;
            if (string.IsNullOrEmpty(playerId) || !Store.Accounts.TryGetValue(playerId, out account))
                return null;
            return account;
        }

        public static MarsAccount FindByFacebook(string facebookUid)
        {
            foreach (MarsAccount account in Store.Accounts.Values)
            {
                if (account.FacebookUid == facebookUid)
                    return account;
            }
            return null;
        }

        public static MarsAccount Current
        {
            get { return Find(CurrentPlayerId); }
        }

        public static MarsAccount Sys
        {
            get { return Find(Device.SysPlayerId); }
        }

        /// <summary>A new account: a 9-digit player id and, unless asked otherwise, an 8-letter password.</summary>
        public static MarsAccount CreateAccount(bool withPassword)
        {
            string playerId;
            do
            {
                playerId = RandomNumber(9, true);
            }
            while (Store.Accounts.ContainsKey(playerId));

            MarsAccount account = new MarsAccount();
            account.PlayerId = playerId;
            account.Password = withPassword ? RandomText(8, "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789") : string.Empty;
            Store.Accounts[playerId] = account;
            return account;
        }

        /// <summary>The account becomes the one signed in now and the one the device remembers.</summary>
        public static string SignIn(MarsAccount account)
        {
            CurrentPlayerId = account.PlayerId;
            Device.SysPlayerId = account.PlayerId;
            Save();
            return MakeToken(account.PlayerId);
        }

        /// <summary>
        /// The access token handed to the game: "mars1:&lt;playerId&gt;", the same for every login of an
        /// account, so the stand-in server can tell the account from it. The game sends it unchanged as
        /// mars_token to the web API token login (with the device id as duid).
        /// </summary>
        public static string MakeToken(string playerId)
        {
            return "mars1:" + playerId;
        }

        public static long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public static string RandomNumber(int digits, bool noLeadingZero)
        {
            string text = RandomText(digits, "0123456789");
            if (noLeadingZero && text[0] == '0')
                text = RandomText(1, "123456789") + text.Substring(1);
            return text;
        }

        public static string RandomText(int length, string alphabet)
        {
            char[] chars = new char[length];
            for (int i = 0; i < length; i++)
                chars[i] = alphabet[RandomNumberGenerator.GetInt32(alphabet.Length)];
            return new string(chars);
        }
    }
}
