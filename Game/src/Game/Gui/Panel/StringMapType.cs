namespace Game.Gui.Panel
{
    /// <summary>
    /// Ids of the shared gold captions in the string table (DefString.GetString).
    /// </summary>
    public enum StringMapType
    {
        CommonNow = 5321,
        CommonUse = 5322,
        CommonWithout = 5323,
    }
}
