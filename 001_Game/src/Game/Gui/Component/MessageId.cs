namespace Game.Gui.Component
{
    /// <summary>
    /// String ids (DefString.GetString, also the log id of the message box) of the gold bank's
    /// transfer messages.
    /// </summary>
    public enum MessageId
    {
        INSUFFIENCT_MONEY = 5401,
        TRANSFER_AMOUNT_MIN = 5402,
        TRANSFERRED_QUOTA_OVER = 5403,
        BALANCE_LEFT_REQUIRE = 5404,
        TRANSFER_GOLD_NOT_ENOUGH = 5405,
        TRANSFER_SELF_NOT_ALLOWED = 5406,
        GOLDBANK_BIND_MOBILE_NOT_MEET = 5407,
        GOLDBANK_NON_VIP_NOT_ALLOW = 5408,
        INSUFFIENCT_CHARACTER = 5409,
        INPUT_YOUR_AMOUNT = 5410,
        TRANSFER_AMOUNT_MAX_EXCEED = 5411,
    }
}
