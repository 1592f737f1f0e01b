/*
 * Defines the account error numbers 33 to 40 on top of the numbers inherited from
 * WebApiExceptionNo. AccException.ToMessage switches on exactly these constants, so a new constant
 * here needs its own case there.
 */
using Game.Conf;

namespace Game.Project.Player.Acc
{
    public class AccExceptionNo : Game.Core.WebApi.WebApiExceptionNo
    {
        public const int WEB_API_ACC_NOT_FOUND = 33;
        public const int WEB_API_ACC_OR_CODE_NOT_FOUND = 34;
        public const int WEB_API_ACC_BLOCKED = 35;
        public const int WEB_API_DUID_BLOCKED = 36;
        public const int WEB_API_PASSWORD_EXISTS = 37;
        public const int WEB_API_PASSWORD_INVALID = 38;
        public const int WEB_API_PASSWORD_FUNCTION_DISABLED = 39;
        public const int WEB_API_BLOCKED_TEMPORARILY = 40;
    }
}
