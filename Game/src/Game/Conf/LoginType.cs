namespace Game.Conf
{
    /// <summary>
    /// 登录类别。
    /// </summary>
    public enum LoginType
    {
        /// <summary>
        /// 走编辑器通行证。
        /// </summary>
        ThroughEditorUsername,

        /// <summary>
        /// 走前台合阳台登录流程。
        /// </summary>
        ThroughFrontend
    }
}
