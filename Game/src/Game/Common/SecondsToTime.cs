namespace Game.Common
{
    /// <summary>
    /// Formats of GameTime.SecConvertToTimeString by field count; FORMAT_TYPE_4 is DD:HH:MM:SS.
    /// </summary>
    public enum SecondsToTime
    {
        FORMAT_TYPE_4 = 4,
    }
}
