namespace Game.Gui.Panel
{
    /// <summary>
    /// String ids (DefString.GetString) of the asset-download messages of the menu.
    /// </summary>
    public static class DefastLangDefine
    {
        public const int Download_All_Every_Download = 5301;
        public const int Download_All_Not_Reward = 5302;
        public const int Download_All_Have_Reward = 5303;
        public const int Download_Succeed = 5304;
    }
}
