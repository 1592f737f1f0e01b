using System;

namespace Game.Core.Build
{
    /// <summary>
    /// Bits may combine, such as PreservePrototype with Hiding for 3.
    /// </summary>
    [Flags]
    public enum BuilderOption
    {        
        /// <summary>
        /// 默认。
        /// </summary>
        None = 0,

        /// <summary>
        /// 抽取原型。
        /// </summary>
        PreservePrototype = 1,
            
        /// <summary>
        /// 隐藏。
        /// </summary>
        Hiding = 2,
    }
}
