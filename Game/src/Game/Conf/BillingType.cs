namespace Game.Conf
{
    /// <summary>
    /// 计费类别。
    /// </summary>
    public enum BillingType
    {
        /// <summary>
        /// google支付。
        /// </summary>
        Google = 1,

        /// <summary>
        /// ios支付。
        /// </summary>
        Apple = 2,

        /// <summary>
        /// 钱座支付。
        /// </summary>
        UJPlatform = 3,

        /// <summary>
        /// 台灣大哥大支付
        /// </summary>
        TaiwanMobile = 4
    }

}
