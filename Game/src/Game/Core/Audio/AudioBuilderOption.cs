using System;

namespace Game.Core.Audio
{
    /// <summary>
    /// Flags type: combine options with bitwise OR; None must stay 0.
    /// </summary>
    [Flags]
    public enum AudioBuilderOption
    {        
        /// <summary>
        /// 默认。
        /// </summary>
        None = 0,

        /// <summary>
        /// 循环播放
        /// </summary>
        Looping = 1
    }
}
