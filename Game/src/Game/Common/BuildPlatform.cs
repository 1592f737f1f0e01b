namespace Game.Common
{
 

    /// <summary>
    /// 平台定义。
    /// </summary>
    public enum BuildPlatform
    {

        /// <summary>
        /// Android免費
        /// </summary>
        AndroidFree = 11,

        /// <summary>
        /// Android付費
        /// </summary>
        AndroidPay = 12,

        /// <summary>
        /// MyCard台湾付费
        /// </summary>
        Mycard = 21,

        /// <summary>
        /// 台湾大哥大台湾付费
        /// </summary>
        TaiwanMobile = 22,

        /// <summary>
        /// ios免費
        /// </summary>
        IosFree = 31,

        /// <summary>
        /// ios付费
        /// </summary>
        IosPay = 32,

        /// <summary>
        /// google play
        /// </summary>
        Google = 100

    }

}
