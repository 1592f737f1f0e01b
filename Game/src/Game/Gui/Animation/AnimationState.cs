namespace Game.Gui.Animation
{
    /// <summary>
    /// The state numbers the slot1 award animations send to OnState (as slot1_award_bigwin reads them).
    /// </summary>
    public enum AnimationState
    {
        Begin = 0,
        Frame100 = 100,
        End = 255,
    }
}
