namespace Game.Core.Conf
{
    /// <summary>
    /// 配置文件名称定义。
    /// </summary>
    public static class ConfigNameDefine
    {
        /// <summary>
        /// 常规配置名称。
        /// </summary>
        public const string CONFIG_GENERAL = "general_config";

        /// <summary>
        /// 计费配置名称。
        /// </summary>
        public const string CONFIG_BILLING = "billing_config";

        /// <summary>
        /// 补丁系统配置名称。
        /// </summary>
        public const string CONFIG_PATCH = "patch_config";

        /// <summary>
        /// 安装配置名称。
        /// </summary>
        public const string CONFIG_SETUP = "setup_config";

        /// <summary>
        /// Web接口配置名称。
        /// </summary>
        public const string CONFIG_WEB_APIS = "webapis_config";

    }
}
