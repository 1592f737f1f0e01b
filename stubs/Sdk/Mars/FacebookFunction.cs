// Stand-in for the Mars SDK's Facebook calls (not Facebook): this device has one made-up Facebook
// user (a 15-digit id kept in MarsService's file). An account is bound to Facebook only after a
// Facebook login or binding made it so. Posts and requests are printed, not sent; the answers
// come through FacebookPlatform's callbacks. This Facebook world has no other users, so friend
// and received-request lists are empty.
using UnityEngine;

namespace com.telveza.mars
{
    public static class FacebookFunction
    {
        private static string _appId = string.Empty;

        internal static string DeviceFacebookUid()
        {
            MarsDevice device = MarsService.Device;
            if (string.IsNullOrEmpty(device.FacebookUid))
            {
                device.FacebookUid = MarsService.RandomNumber(15, true);
                MarsService.Save();
            }
            return device.FacebookUid;
        }

        /// <summary>True when the account signed in during this run is bound to Facebook.</summary>
        public static bool IsBindFacebook()
        {
            MarsAccount account = MarsService.Current;
            return account != null && !string.IsNullOrEmpty(account.FacebookUid);
        }

        /// <summary>True when the account this device remembers is bound to Facebook.</summary>
        public static bool IsBindSysFacebook()
        {
            MarsAccount account = MarsService.Sys;
            return account != null && !string.IsNullOrEmpty(account.FacebookUid);
        }

        public static void SetLoginFacebookAppId(string appId)
        {
            _appId = appId;
            Debug.Log("[Facebook] app id: " + appId);
        }

        /// <summary>The Facebook user id of the signed-in account, empty when it is not bound.</summary>
        public static string GetGameFBUID()
        {
            MarsAccount account = MarsService.Current;
            return account != null ? account.FacebookUid : string.Empty;
        }

        private static string BoundUid()
        {
            MarsAccount account = MarsService.Current;
            if (account == null || string.IsNullOrEmpty(account.FacebookUid))
                account = MarsService.Sys;
            return account != null ? account.FacebookUid : string.Empty;
        }

        private static bool CheckBound(string mode)
        {
            if (!string.IsNullOrEmpty(BoundUid()))
                return true;
            FacebookPlatform.AnswerError(mode, "not logged in to Facebook");
            return false;
        }

        public static void PostPhoto(string caption, byte[] photo, string message)
        {
            if (!CheckBound("Post_Photo"))
                return;
            Debug.Log(string.Format("[Facebook] {0} posts a photo ({1} bytes): {2} {3}",
                BoundUid(), photo != null ? photo.Length : 0, caption, message));
            FacebookPlatform.AnswerSuccess("Post_Photo", string.Empty);
        }

        public static void PostMessage(string message, string link, string picture, string description, string name, string caption)
        {
            if (!CheckBound("Post_Message"))
                return;
            Debug.Log(string.Format("[Facebook] {0} posts: {1} | {2} | {3} | {4} | {5} | {6}",
                BoundUid(), message, link, picture, description, name, caption));
            FacebookPlatform.AnswerSuccess("Post_Message", string.Empty);
        }

        public static void SendGameRequest(string title, string message, bool testMode)
        {
            if (!CheckBound("Send_Game_Request"))
                return;
            string requestId = MarsService.RandomNumber(15, true);
            Debug.Log(string.Format("[Facebook] {0} sends game request {1}{2}: {3} - {4}",
                BoundUid(), requestId, testMode ? " (test)" : string.Empty, title, message));
            FacebookPlatform.AnswerSuccess("Send_Game_Request", requestId);
        }

        public static void RequestFriendList()
        {
            if (!CheckBound("FriendList"))
                return;
            FacebookPlatform.AnswerSuccess("FriendList", "[]");
        }

        /// <summary>Ids of the Facebook friends who play the game: none in this stand-in.</summary>
        public static string[] GetFriendList()
        {
            return new string[0];
        }

        /// <summary>Answers "Send_Request_Data" with the game requests received, as {"data":[...]}.</summary>
        public static void GetGameRequestList()
        {
            if (!CheckBound("Send_Request_Data"))
                return;
            FacebookPlatform.AnswerSuccess("Send_Request_Data", "{\"data\":[]}");
        }

        public static void DeleteGameRequest(string requestId)
        {
            Debug.Log("[Facebook] game request deleted: " + requestId);
        }
    }
}
