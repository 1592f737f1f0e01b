namespace Game.Scene
{
    /// <summary>
    /// Priorities of CoroutineAggregator.AddCoroutine; a lower number loads first.
    /// </summary>
    public enum eRequestPriority
    {
        MEDIUM = 1,
    }
}
