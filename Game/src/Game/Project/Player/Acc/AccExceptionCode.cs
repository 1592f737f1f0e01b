namespace Game.Project.Player.Acc
{
    /// <summary>
    /// The frontend web API's account errors, under the AccExceptionNo numbers AccException knows.
    /// FRONTEND_API_RESULT_ERRNO takes the server's errno as its argument.
    /// </summary>
    public enum AccExceptionCode
    {
        FRONTEND_API_RESULT_ERRNO = AccExceptionNo.WEB_API_ERROR,
        FRONTEND_API_RESPONSE_DATA_LACKING = AccExceptionNo.WEB_API_BAD_OUTPUT,
        LOGIN_BY_MARS_ACCOUNT_NOT_FOUND = AccExceptionNo.WEB_API_ACC_NOT_FOUND,
        PASSWORD_CREATE_ALREADY_CREATE = AccExceptionNo.WEB_API_PASSWORD_EXISTS,
        PASSWORD_LOGIN_PASSWORD_INVALID = AccExceptionNo.WEB_API_PASSWORD_INVALID,
        PASSWORD_LOGIN_FUNCTION_DISABLE = AccExceptionNo.WEB_API_PASSWORD_FUNCTION_DISABLED,
        PASSWORD_LOGIN_BANNED = AccExceptionNo.WEB_API_BLOCKED_TEMPORARILY,
    }
}
