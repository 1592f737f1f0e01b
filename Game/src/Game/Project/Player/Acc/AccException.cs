/*
 * Turns account-related web API error numbers into readable text. AccException passes its number
 * and arguments straight to WebApiException. Its ToMessage override maps the eight AccExceptionNo
 * values to fixed English messages and hands every other number back to the base class.
 */
using Game.Conf;
using Game.Core.Common;
using Game.Core.WebApi;
using UnityEngine;

namespace Game.Project.Player.Acc
{
    public sealed class AccException : WebApiException
    {
        /// <summary>
        /// The number selects the message in ToMessage. The args are extra values, such as a raw
        /// server errno, that the base class may use when it formats a message.
        /// </summary>
        public AccException(int no, params object[] args)
            : base(no, args)
        {
        }

        protected override string ToMessage(int no, params object[] args)
        {
            switch (no)
            {
                case AccExceptionNo.WEB_API_ACC_NOT_FOUND:
                    return "Account not found";
                case AccExceptionNo.WEB_API_ACC_OR_CODE_NOT_FOUND:
                    return "Account or redeem code not found";
                case AccExceptionNo.WEB_API_ACC_BLOCKED:
                    return "The given account has been blocked for account redemption";
                case AccExceptionNo.WEB_API_DUID_BLOCKED:
                    return "The given device UID has been blocked for account redemption";
                case AccExceptionNo.WEB_API_PASSWORD_EXISTS:
                    return "Auid's password already exists.";
                case AccExceptionNo.WEB_API_PASSWORD_INVALID:
                    return "Password format is invalid.";
                case AccExceptionNo.WEB_API_PASSWORD_FUNCTION_DISABLED:
                    return "Login by password function is disabled.";
                case AccExceptionNo.WEB_API_BLOCKED_TEMPORARILY:
                    return "Account blocked temporarily.";

                // Numbers outside 33–40 land here, including the 16 and 19 that the request
                // classes raise. Their text and argument formatting therefore come from
                // WebApiException.
                default:
                    return base.ToMessage(no, args);
            }
        }
    }
}
