// Stand-in for the Mars sign-in SDK's calls (not the real SDK): one-click, password and Facebook
// logins, Facebook binding, ids, nickname and web billing. Accounts live in MarsService; a login or
// binding first reaches the service URL the game set (and brings its accounts), else answers a network
// error; each login answers through MarsPlatform's callbacks with the access token "mars1:<playerId>"
// (player id: 9 digits, the account's UID for the password login).
using UnityEngine;

namespace com.telveza.mars
{
    public static class MarsFunction
    {
        public static void SetServiceUrl(string url)
        {
            MarsService.ServiceUrl = url;
            Debug.Log("[Mars] service url: " + url);
        }

        /// <summary>
        /// Signs in the account this device used last; else this device's guest account; else a new
        /// guest account (player id and password) for this device.
        /// </summary>
        public static void LoginByOneClickV2()
        {
            if (!MarsPlatform.ServiceAnswers())
                return;
            MarsDevice device = MarsService.Device;
            MarsAccount account = MarsService.Sys;
            if (account == null)
                account = MarsService.Find(device.GuestPlayerId);
            if (account == null)
            {
                account = MarsService.CreateAccount(true);
                device.GuestPlayerId = account.PlayerId;
                Debug.Log("[Mars] new guest account " + account.PlayerId);
            }

            MarsPlatform.AnswerSuccess(MarsService.SignIn(account));
        }

        /// <summary>
        /// The device's Facebook user signs in: the account bound to it, or a new one bound to it.
        /// </summary>
        public static void LoginByTelvezaFacebook()
        {
            if (!MarsPlatform.ServiceAnswers())
                return;
            string facebookUid = FacebookFunction.DeviceFacebookUid();
            MarsAccount account = MarsService.FindByFacebook(facebookUid);
            if (account == null)
            {
                account = MarsService.CreateAccount(false);
                account.FacebookUid = facebookUid;
                Debug.Log("[Mars] new account " + account.PlayerId + " for Facebook user " + facebookUid);
            }

            string token = MarsService.SignIn(account);
            FacebookPlatform.AnswerSuccess("Login", facebookUid);
            MarsPlatform.AnswerSuccess(token);
        }

        /// <summary>
        /// Binds the device's Facebook user to the signed-in account. A Facebook user already bound to
        /// another account moves over only when replace is true.
        /// </summary>
        public static void BindByTelvezaFacebook(bool replace)
        {
            if (!MarsPlatform.ServiceAnswers())
                return;
            MarsAccount account = MarsService.Current;
            if (account == null)
            {
                MarsPlatform.AnswerError(MarsPlatform.STATUS_GET_ACCOUNT_ID_FAIL.ToString());
                return;
            }

            string facebookUid = FacebookFunction.DeviceFacebookUid();
            MarsAccount other = MarsService.FindByFacebook(facebookUid);
            if (other != null && other != account)
            {
                if (!replace)
                {
                    MarsPlatform.AnswerError(MarsPlatform.STATUS_GET_UNKNOWN_EXCEPTION.ToString(),
                        "Facebook user " + facebookUid + " is bound to " + other.PlayerId);
                    return;
                }
                other.FacebookUid = string.Empty;
            }

            account.FacebookUid = facebookUid;
            MarsService.Save();
            MarsPlatform.AnswerBindSuccess(account.PlayerId, facebookUid);
        }

        public static void LoginByPlayerIDWithPassword(string playerId, string password)
        {
            if (!MarsPlatform.ServiceAnswers())
                return;
            MarsAccount account = MarsService.Find(playerId);
            string platformError = MarsPlatform.STATUS_GET_PLATFORM_MGR_EXCEPTION.ToString();
            if (account == null || string.IsNullOrEmpty(account.Password))
            {
                MarsPlatform.AnswerError(platformError, MarsPlatform.STATUS_GET_PASSWORD_ENTITY_FAIL.ToString());
                return;
            }

            if (account.LockedUntil > MarsService.Now)
            {
                MarsPlatform.AnswerError(platformError, MarsPlatform.STATUS_BLOCKED_TEMPORARILY.ToString());
                return;
            }

            if (account.Password != password)
            {
                account.PasswordFails++;
                int status = MarsPlatform.STATUS_CHECK_PASSWORD_FAIL;
                if (account.PasswordFails >= MarsService.MAX_PASSWORD_FAILS)
                {
                    account.PasswordFails = 0;
                    account.LockedUntil = MarsService.Now + MarsService.PASSWORD_LOCK_SECONDS;
                    status = MarsPlatform.STATUS_BLOCKED_TEMPORARILY;
                }
                MarsService.Save();
                MarsPlatform.AnswerError(platformError, status.ToString());
                return;
            }

            account.PasswordFails = 0;
            MarsPlatform.AnswerSuccess(MarsService.SignIn(account));
        }

        /// <summary>The player id signed in during this run, empty before a login.</summary>
        public static string GetPlayerId()
        {
            MarsAccount account = MarsService.Current;
            return account != null ? account.PlayerId : string.Empty;
        }

        /// <summary>The player id this device signed in with last (kept across runs), empty if none.</summary>
        public static string GetSysPlayerID()
        {
            MarsAccount account = MarsService.Sys;
            return account != null ? account.PlayerId : string.Empty;
        }

        /// <summary>The signed-in account's password; empty for a Facebook-made account or before a login.</summary>
        public static string GetPassword()
        {
            MarsAccount account = MarsService.Current;
            return account != null ? account.Password : string.Empty;
        }

        public static string GetDeviceId()
        {
            return MarsService.DeviceId;
        }

        /// <summary>Forgets the signed-in and remembered account, before a change of account.</summary>
        public static void ClearInfoForLogin()
        {
            MarsService.CurrentPlayerId = string.Empty;
            MarsService.Device.SysPlayerId = string.Empty;
            MarsService.Save();
        }

        public static void RequestSetNickname(string nickname)
        {
            MarsAccount account = MarsService.Current;
            if (account == null)
            {
                Debug.LogWarning("[Mars] RequestSetNickname without a signed-in account");
                return;
            }
            account.Nickname = nickname;
            MarsService.Save();
            Debug.Log("[Mars] nickname of " + account.PlayerId + ": " + nickname);
        }

        /// <summary>Brings the account's nickname in line with the one the game server holds.</summary>
        public static void CheckRequestSetNickname(string nickname)
        {
            MarsAccount account = MarsService.Current;
            if (account == null || string.IsNullOrEmpty(nickname) || account.Nickname == nickname)
                return;
            RequestSetNickname(nickname);
        }

        /// <summary>
        /// Opens the Mars web store. No payment is made here: the store answers through GooglePlatform's
        /// events, cancelled unless a test approved the purchase (PurchaseDesk.ApproveNextPurchase).
        /// </summary>
        public static void StartWebBilling(string roleName, string serverId, string itemId, string memo)
        {
            Debug.Log(string.Format("[Mars] web billing page for '{0}' on server {1} (player {2})", roleName, serverId, GetPlayerId()));
            GooglePlatform.AnswerPurchase("web:" + serverId + ":" + itemId);
        }
    }
}
