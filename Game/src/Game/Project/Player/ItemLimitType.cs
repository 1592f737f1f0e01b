namespace Game.Project.Player
{
    /// <summary>
    /// PlatformInfo.isItemLimit: whether entering the game is limited (a minimum gold, moneyLimit).
    /// </summary>
    public enum ItemLimitType
    {
        None = 0,
        SpecificItem = 1,
    }
}
