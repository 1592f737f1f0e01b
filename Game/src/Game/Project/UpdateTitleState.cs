namespace Game.Project
{
    /// <summary>
    /// Title states the client reports with UpdateTitleState: TodayShow marks the new-title panel as shown today.
    /// </summary>
    public enum UpdateTitleState : uint
    {
        TodayShow = 1,
    }
}
