namespace Game.Gui.Panel
{
    /// <summary>
    /// Ids 1 to 9 are sequential. 10 to 15 are skipped and ALBUM resumes at 16.
    /// </summary>
    public static class PanelPhotoEventType
    {
        /// <summary>
        /// 角色攝影放大
        /// </summary>
        public const int ROLEZOOMIN = 1;

        /// <summary>
        /// 角色攝影縮小
        /// </summary>
        public const int ROLEZOOMOUT = 2;

        /// <summary>
        /// 角色攝影右轉
        /// </summary>
        public const int ROLETURNRIGHT = 3;

        /// <summary>
        /// 角色攝影左轉
        /// </summary>
        public const int ROLETURNLEFT = 4;

        /// <summary>
        /// 攝影鏡頭切換
        /// </summary>
        public const int CAMERACHANGE = 5;

        /// <summary>
        /// 拍照
        /// </summary>
        public const int TAKEPIC = 6;

        /// <summary>
        /// 角色攝影換人下一個
        /// </summary>
        public const int ROLENEXT = 7;

        /// <summary>
        /// 角色攝影換人上一個
        /// </summary>
        public const int ROLEPREVIOUS = 8;

        /// <summary>
        /// 分享
        /// </summary>
        public const int SHARE = 9;

        /// <summary>
        /// 16 to 18 carry no doc comments. The gap after SHARE is unused.
        /// </summary>
        public const int ALBUM = 16;
        public const int CAMERA_BACK = 17;
        public const int CAMERA_BTN = 18;
    }
}
