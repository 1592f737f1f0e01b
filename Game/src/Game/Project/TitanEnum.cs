namespace Game.Project
{
    /// <summary>
    /// Status codes of the server's replies; anything but ok is a failure shown by its number.
    /// </summary>
    public static class TitanEnum
    {
        public static class StatusCode
        {
            public const uint ok = 0;
        }
    }
}
