namespace Game.Gui.Panel
{
    /// <summary>
    /// String ids (DefString.GetString) of the asset-download messages of the menu.
    /// </summary>
    public static class DefastLangDefine
    {
        public const int Download_All_Every_Download = 5501;
        public const int Download_All_Not_Reward = 5502;
        public const int Download_All_Have_Reward = 5503;
        public const int Download_Succeed = 5504;
    }
}
