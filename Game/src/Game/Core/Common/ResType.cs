using System;

namespace Game.Core.Common
{
    /// <summary>
    /// 资源类型。
    /// </summary>
    public enum ResType
    {
        /// <summary>
        /// 基础。
        /// </summary>
        Base = 0,

        /// <summary>
        /// 音乐。
        /// </summary>
        Audio = 1,

        /// <summary>
        /// 角色。
        /// </summary>
        Char = 2,

        /// <summary>
        /// 特效。
        /// </summary>
        Fx = 3,

        /// <summary>
        /// 组件。
        /// </summary>
        Item = 4,

        /// <summary>
        /// 界面。
        /// </summary>
        Panel = 5
    }
}
