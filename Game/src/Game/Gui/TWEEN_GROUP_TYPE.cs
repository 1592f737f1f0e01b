namespace Game.Gui
{
    /// <summary>
    /// UIPlayTween.tweenGroup of a popup's tweens: the group that shows it and the one that hides it.
    /// </summary>
    public enum TWEEN_GROUP_TYPE
    {
        TYPE_IN = 0,
        TYPE_OUT = 1,
    }
}
