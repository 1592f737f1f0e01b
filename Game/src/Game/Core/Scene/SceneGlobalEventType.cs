namespace Game.Core.Scene
{
    /// <summary>
    /// Scene-wide event ids. Each value must stay unique within this class, because listeners
    /// switch on the number.
    /// </summary>
    public static class SceneGlobalEventType
    {
        /// <summary>
        /// 關閉除了指定 Panel 外的所有已開啟的 System panel
        /// <para>Argument List :</para>
        /// <para>[1] string : panel name</para>
        /// </summary>
        public const int CLOSE_ALL_SYSTEM_PANEL_EXCEPT_SPRCIFIC_PANEL = 1;

        /// <summary>
        /// 關閉除了指定之外的所有已開啟的 Sub scene
        /// <para>Argument List :</para>
        /// <para>[1] int : Sub scene id</para>
        /// </summary>
        public const int CLOSE_ALL_SUB_SCENE_EXCEPT_SPRCIFIC_SUB_SCENE = 2;

        /// <summary>
        /// 要求場景啟動之後檢查是否需要顯示或關閉某些 Gameobject
        /// <para>Argument List :</para>
        /// </summary>
        public const int CHECK_GAMEOBJECT_WHEN_START = 3;

        /// <summary>
        /// No argument list is documented for this event.
        /// </summary>
        public const int ON_PRELOGIN_DO = 4;

        /// <summary>
        /// No argument list is documented for this event.
        /// </summary>
        public const int ON_SUB_SCENE_IS_DONE = 5;

        /// <summary>
        /// 正在下載 ab
        /// <para>Argument List :</para>
        /// </summary>
        public const int ON_DOWNLOAD_AB = 6;

        /// <summary>
        /// The server named the platform to enter: download what its loading scene needs
        /// </summary>
        public const int DOWNLOAD_LOADINGSCENE_AB = 7;
    }
}
