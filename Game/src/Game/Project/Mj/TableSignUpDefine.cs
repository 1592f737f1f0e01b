namespace Game.Project.Mj
{
    /// <summary>
    /// Which property bounds a table's sign-up has (TableInfo.SignUpPropertyLimitStatus).
    /// </summary>
    public enum JudgeSignUpLimitStatus
    {
        ERROR = -1,
        NONE = 0,
        LOWER = 1,
        UPPER = 2,
        UPPER_LOWER = 3,
    }

    /// <summary>
    /// Results of TableInfo.CheckSighUpProperLimit; 0 is a failed check.
    /// </summary>
    public enum GAME_MENU_STATUS
    {
        SIGN_UP_CAN = 1,
        NO_ENOUGH_CHIP = 2,
        TOO_MUCH_CHIP = 3,
    }

    /// <summary>
    /// The same results of TableInfo.CheckSighUpProperLimit as read by the race info.
    /// </summary>
    public enum PLimitCheckType
    {
        CHECK_FAIL = 0,
        CAN_SIGN_UP = GAME_MENU_STATUS.SIGN_UP_CAN,
        NOT_ENOUGH_PROPERTY = GAME_MENU_STATUS.NO_ENOUGH_CHIP,
        EXCEEDED_PROPER_LIMIT = GAME_MENU_STATUS.TOO_MUCH_CHIP,
    }

    /// <summary>
    /// Sort key of TableInfo.CheckShowTableInfoSort: tables the player may sign up for are shown.
    /// </summary>
    public enum TABLE_SHOW_SOURT
    {
        NOT_SHOW = 0,
        SHOW = 1,
    }
}
