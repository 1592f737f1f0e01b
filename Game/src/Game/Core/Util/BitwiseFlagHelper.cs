namespace Game.Core.Util
{
    /// <summary>
    /// All flags share one int. HasFlag(6, 2) is true, HasFlag(6, 3) is false because every bit in
    /// flag must be present, and a flag of 0 always reports true.
    /// </summary>
    public static class BitwiseFlagHelper
    {
        /// <summary>
        /// 旗标检查
        /// </summary>
        /// <param name="value">旗标群</param>
        /// <param name="flag">旗标</param>
        /// <returns>是否带有这个旗标</returns>
        public static bool HasFlag(int value, int flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>
        /// 设定旗标
        /// </summary>
        /// <param name="value">旗标群</param>
        /// <param name="flag">旗标</param>
        /// <returns>修改后的旗标群</returns>
        public static int SetFlag(int value, int flag)
        {
            // Returns a new value; the caller's variable is not changed, so the result has to be
            // stored.
            return value = value | flag;
        }

        /// <summary>
        /// 移除旗标
        /// </summary>
        /// <param name="value">旗标群</param>
        /// <param name="flag">旗标</param>
        /// <returns>修改后的旗标群</returns>
        public static int UnsetFlag(int value, int flag)
        {
            return value = value & (~flag);
        }
    }

}
