using System;

namespace Game.Core.Model.Item
{
    /// <summary>
    /// Flags type with one bit; new options take the next power of two.
    /// </summary>
    [Flags]
    public enum ItemBuilderOption
    {
        /// <summary>
        /// 默认。
        /// </summary>
        None = 0,

        /// <summary>
        /// 隐藏。
        /// </summary>
        Hiding = 1
    }
}
