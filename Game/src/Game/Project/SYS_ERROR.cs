namespace Game.Project
{
    /// <summary>
    /// Result code of a reward reply: OK, or the backpack has no room for the reward.
    /// </summary>
    public enum SYS_ERROR
    {
        OK = 0,
        BACKPACK_ENOUGH = 1,
    }
}
