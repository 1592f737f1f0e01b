// Stand-in for the Mars account service that the sign-in SDK talks to (not the real service): the
// accounts it would keep (player id, password, Facebook binding, phone binding, nickname) are kept
// in a JSON file under Application.persistentDataPath, so they outlive a run like a real account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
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
        private static MarsStore _store;
        private static string _storePath;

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

        public static void Save()
        {
            string path = StorePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Store, _json));
        }

        /// <summary>
        /// The sign-in service is reached at ServiceUrl (the one the game sets) before each login, as
        /// the real SDK's calls go there; its accounts are kept here. Null when it answers, else why not.
        /// </summary>
        public static string Unreachable()
        {
            Uri uri;
            if (string.IsNullOrEmpty(ServiceUrl) || !Uri.TryCreate(ServiceUrl, UriKind.Absolute, out uri))
                return null;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(3000) ? null : "connect timeout";
                }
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
