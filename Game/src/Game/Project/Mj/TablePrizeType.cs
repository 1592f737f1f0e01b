namespace Game.Project.Mj
{
    /// <summary>
    /// Kind of a table's first prize (TableInfo.firstTablePrizeItemType): a real-world prize, gold,
    /// a virtual item, or none.
    /// </summary>
    public enum TABLE_PRIZE_TYPE
    {
        NONE = 0,
        REAL = 1,
        GOLD = 2,
        VIRTUAL = 3,
    }
}
