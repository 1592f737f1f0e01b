namespace Game.Core.Common
{
    /// <summary>
    /// 游戏运行模式。
    /// </summary>
    public enum GameRuntimeMode
    {
        /// <summary>
        /// 编辑器模式。
        /// </summary>
        Editor,
        
        /// <summary>
        /// 生产模式。
        /// </summary>
        Production
    }
}
