/*
 * Gives the configuration setup step its own exception type on top of the web API exception, and
 * adds five error numbers (32 to 36) in ConfigSetupAgentExceptionNo. For those five numbers,
 * ToMessage uses the first argument's text as the whole message, so whoever raises them must pass
 * a finished message as args[0]. Every other number goes back to the base class to format.
 */
using TitanUtil;
using Game.Core.WebApi;

namespace Game.Conf.Setup
{
    /// <summary>
    /// 設定程式例外類別
    /// </summary>
    public sealed class ConfigSetupAgentException : WebApiException
    {
        /// <summary>
        /// Numbers for failures of the setup request itself, taken from the web API's own.
        /// </summary>
        public static class ExceptionID
        {
            /// <summary>
            /// These are aliases of the base web API numbers, so setup code can test for a timeout
            /// or an internal failure without referring to WebApiExceptionNo.
            /// </summary>
            public const int RequestTimeout = WebApiExceptionNo.WEB_ASYNC_OP_TIMEOUT;
            public const int InternalError = WebApiExceptionNo.WEB_ASYNC_OP_ERROR;
        }

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="no">錯誤號碼</param>
        /// <param name="args">錯誤參數</param>
        public ConfigSetupAgentException(int no, params object[] args)
            : base(no, args)
        {
            // empty
        }

        /// <summary>
        /// 取得錯誤訊息
        /// </summary>
        protected override string ToMessage(int no, params object[] args)
        {
            // Each of the five setup numbers needs at least one argument; if args is empty, the
            // args[0] lookup throws instead of producing a message.
            switch (no)
            {
                case ConfigSetupAgentExceptionNo.WEB_API_BAES_ERROR:
                    return args[0].ToString();
                case ConfigSetupAgentExceptionNo.WEB_API_VERSION_NOT_FOUND:
                    return args[0].ToString();
                case ConfigSetupAgentExceptionNo.WEB_API_HOLDER_FILE_NOT_FOUND:
                    return args[0].ToString();
                case ConfigSetupAgentExceptionNo.WEB_API_WRONG_FORMAT_WITH_CLIENT:
                    return args[0].ToString();
                case ConfigSetupAgentExceptionNo.WEB_API_CLIENT_VERSION_NEW_THEN_SERVER:
                    return args[0].ToString();
                default:
                    return base.ToMessage(no, args);
            }
        }
    }

    /// <summary>
    /// 設定程式錯誤號碼
    /// </summary>
    public class ConfigSetupAgentExceptionNo : WebApiExceptionNo
    {
        /// <summary>
        /// These values extend the inherited number set and are the cases ToMessage matches.
        /// WebGameApiVersionReq raises 32 from ConvertException and 34 from OnApiError.
        /// </summary>
        public const int WEB_API_BAES_ERROR = 32;
        public const int WEB_API_VERSION_NOT_FOUND = 33;
        public const int WEB_API_HOLDER_FILE_NOT_FOUND = 34;
        public const int WEB_API_WRONG_FORMAT_WITH_CLIENT = 35;
        public const int WEB_API_CLIENT_VERSION_NEW_THEN_SERVER = 36;
    }
}
