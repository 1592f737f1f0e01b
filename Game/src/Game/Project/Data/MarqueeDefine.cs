namespace Game.Project.Data
{
    /// <summary>
    /// Marquee kinds, carried in a marquee message's type field ("1"); MarqueeManager hands them out
    /// in the order REV_Hold_down, CHANNEL, REV_Current_Display.
    /// </summary>
    public static class MarqueeDefine
    {
        public enum TypeEnum
        {
            REV_Hold_down = 1,
            CHANNEL = 2,
            REV_Current_Display = 3,
        }
    }
}
