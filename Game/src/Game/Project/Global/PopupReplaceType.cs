namespace Game.Project.Global
{
    /// <summary>
    /// The popup a popup_replace row shows instead (replaceType); numbered as the source types of
    /// the same rows, where 1 is a message box and 2 a single-item reward.
    /// </summary>
    public enum PopupReplaceType
    {
        MessageBox = 1,
        MdPopup = 3,
    }
}
