namespace Game.Core.Scene
{
    /// <summary>
    /// 場景種類
    /// <para>Main: 大場景</para>
    /// <para>Sub: 次場景，主要出現於合成畫面</para>
    /// </summary>
    public enum SceneType
    {
        /// <summary>
        /// Main is 0, the default value of the enum.
        /// </summary>
        Main,
        Sub,
        None
    }
}
