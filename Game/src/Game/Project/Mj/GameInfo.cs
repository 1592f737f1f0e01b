namespace Game.Project.Mj
{
    /// <summary>
    /// The table's seats by wind, in turn order (the seat numbers 1..4 GameInfoData.SwitchPosition takes).
    /// </summary>
    public static class GameInfo
    {
        public enum Wind : uint
        {
            EAST = 1,
            SOUTH = 2,
            WEST = 3,
            NORTH = 4,
        }
    }
}
