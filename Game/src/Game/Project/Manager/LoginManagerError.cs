namespace Game.Project.Manager
{
    /// <summary>
    /// Success is 0. The failures follow the order of the login steps.
    /// </summary>
    public enum LoginManagerError
    {
        //When the account is successfully created, or successfully log in, this error code would be return
        Success,

        // First login will request the login account, this is the request failed error code
        AskLoginAccountFail,

        // First login will request to create the password, this is the request failed error code
        AskPasswordCreateFail,

        // After the login account and password are validate, this step will request the login token, this is the request failed error code
        AskLoginTokenFail,

        // When all data is collected, login manager will use those information to connect to the entry server, this is the make connection procedure's error code
        EstablishSessionFail_Mars,
        /// <summary>
        /// Session failure has two members, Mars and Titan, one for each entry connection path.
        /// </summary>
        EstablishSessionFail_Titan
    }
}
