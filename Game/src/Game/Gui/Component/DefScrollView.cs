namespace Game.Gui.Component
{
    /// <summary>
    /// Row counts of the custom scroll views: the race reward list keeps 11 rows.
    /// </summary>
    public static class DefScrollView
    {
        public const int SHOW_LIST_NUM_11 = 11;
    }
}
