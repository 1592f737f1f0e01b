/*
 * Gives the current Unix time as fractional seconds since the Unix epoch, computed from
 * DateTime.UtcNow.
 */
namespace Game.Core.Util
{
    using System;

    /// <summary>
    /// unix timestamp.
    /// 当使用者没有注意到单位差异而混用会造成很大困扰，故此工具让程序只看到秒字面。
    /// </summary>
    public static class EpochTime
    {
        public static double Current { get { return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; } }
    }
}
