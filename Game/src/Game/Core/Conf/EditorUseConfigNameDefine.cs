namespace Game.Core.Conf
{
    /// <summary>
    /// 编辑器用到的一些配置文件名称定义。
    /// </summary>
    public static class EditorUseConfigNameDefine
    {
        /// <summary>
        /// 资源相关配置文件名称。
        /// </summary>
        public const string CONFIG_RESOURCE = "editor_resource_config";

        /// <summary>
        /// Lua配置文件名称。
        /// </summary>
        public const string CONFIG_LUA_MAIN = "editor_lua_main_config";
    }
}
