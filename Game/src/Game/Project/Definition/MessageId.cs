namespace Game.Project.Definition
{
    /// <summary>
    /// Ids of the gold bank's transfer check messages in the string table (DefString.GetString).
    /// </summary>
    public enum MessageId
    {
        INSUFFIENCT_MONEY = 5301,
        TRANSFER_AMOUNT_MIN = 5302,
        TRANSFERRED_QUOTA_OVER = 5303,
        BALANCE_LEFT_REQUIRE = 5304,
        TRANSFER_GOLD_NOT_ENOUGH = 5305,
        TRANSFER_SELF_NOT_ALLOWED = 5306,
        GOLDBANK_BIND_MOBILE_NOT_MEET = 5307,
        GOLDBANK_NON_VIP_NOT_ALLOW = 5308,
        INSUFFIENCT_CHARACTER = 5309,
        INPUT_YOUR_AMOUNT = 5310,
        TRANSFER_AMOUNT_MAX_EXCEED = 5311,
    }
}
