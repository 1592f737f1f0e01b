// Stand-in for the Mars sign-in SDK's message receivers (not the real SDK): the game sets these
// callback fields (SceneInit), and the stand-in SDK answers through them a frame later, the way
// the real SDK's native side does. Every answer is a string array, as the native messages carry.
namespace com.telveza.mars
{
    public delegate void dMsgProcessDelegate(string[] args);

    public static class Mars
    {
        /// <summary>Kept for the game: the access token of the last successful login.</summary>
        public static string AccessToken { get; set; }
    }

    public static class MarsPlatform
    {
        // Error codes the SDK answers with (args[0]); 41004 carries a password status in args[1].
        internal const int STATUS_GET_ACCOUNT_ID_FAIL = 41003;
        internal const int STATUS_GET_PLATFORM_MGR_EXCEPTION = 41004;
        internal const int STATUS_GET_UNKNOWN_EXCEPTION = 41005;
        internal const int STATUS_GET_PASSWORD_ENTITY_FAIL = 1;
        internal const int STATUS_CHECK_PASSWORD_FAIL = 2;
        internal const int STATUS_BLOCKED_TEMPORARILY = 3;

        /// <summary>Login succeeded: args[0] is the access token.</summary>
        public static dMsgProcessDelegate doMsgProcessDelegateSuccess;
        /// <summary>Login failed: args[0] is an error code, args[1] a status for 41004.</summary>
        public static dMsgProcessDelegate doMsgProcessDelegateError;
        /// <summary>The service could not be reached: args[0] "1" exception / "2" code, args[1] code, args[2] message.</summary>
        public static dMsgProcessDelegate doMsgProcessDelegateNetError;
        /// <summary>A Facebook binding succeeded: args[0] player id, args[1] Facebook user id.</summary>
        public static dMsgProcessDelegate doMsgProcessDelegateBindSuccess;

        internal static void AnswerSuccess(string token)
        {
            SdkMessages.Post(() =>
            {
                if (doMsgProcessDelegateSuccess != null)
                    doMsgProcessDelegateSuccess(new string[] { token });
            });
        }

        internal static void AnswerError(params string[] args)
        {
            UnityEngine.Debug.LogWarning("[Mars] login answers error " + string.Join(",", args));
            SdkMessages.Post(() =>
            {
                if (doMsgProcessDelegateError != null)
                    doMsgProcessDelegateError(args);
            });
        }

        /// <summary>False, answering a network error, when the sign-in service cannot be reached.</summary>
        internal static bool ServiceAnswers()
        {
            string error = MarsService.Unreachable();
            if (error == null)
                return true;
            UnityEngine.Debug.LogWarning("[Mars] service " + MarsService.ServiceUrl + " not reached: " + error);
            SdkMessages.Post(() =>
            {
                if (doMsgProcessDelegateNetError != null)
                    doMsgProcessDelegateNetError(new string[] { "1", STATUS_GET_UNKNOWN_EXCEPTION.ToString(), error });
            });
            return false;
        }

        internal static void AnswerBindSuccess(string playerId, string facebookUid)
        {
            SdkMessages.Post(() =>
            {
                if (doMsgProcessDelegateBindSuccess != null)
                    doMsgProcessDelegateBindSuccess(new string[] { playerId, facebookUid });
            });
        }
    }

    public static class FacebookPlatform
    {
        /// <summary>args[0] names the request ("Login", "FriendList", "Send_Game_Request", "Send_Request_Data"...), args[1] its result.</summary>
        public static dMsgProcessDelegate doMsgProcessCallbackOnSuccess;
        public static dMsgProcessDelegate doMsgProcessCallbackOnError;
        public static dMsgProcessDelegate doMsgProcessCallbackOnCancel;

        internal static void AnswerSuccess(string mode, string result)
        {
            SdkMessages.Post(() =>
            {
                if (doMsgProcessCallbackOnSuccess != null)
                    doMsgProcessCallbackOnSuccess(new string[] { mode, result });
            });
        }

        internal static void AnswerError(string mode, string message)
        {
            SdkMessages.Post(() =>
            {
                if (doMsgProcessCallbackOnError != null)
                    doMsgProcessCallbackOnError(new string[] { mode, message });
            });
        }
    }
}
