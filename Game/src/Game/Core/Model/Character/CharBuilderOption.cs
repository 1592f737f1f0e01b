using System;

namespace Game.Core.Model.Character
{
    /// <summary>
    /// PreservePrototype and Hiding are separate bits and may be set together.
    /// </summary>
    [Flags]
    public enum CharBuilderOption
    {

        /// <summary>
        /// 默认。
        /// </summary>
        None				= 0,

        /// <summary>
        /// 抽取原型。
        /// </summary>
        PreservePrototype	= 1,

        /// <summary>
        /// 隐藏。
        /// </summary>
        Hiding				= 2

    }

}
