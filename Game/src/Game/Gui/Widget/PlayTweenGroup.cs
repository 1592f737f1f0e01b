/// <summary>
/// Tween group numbers of a panel's UIPlayTween: group 0 plays the show animation, group 1 the
/// hide animation.
/// </summary>
public enum PlayTweenGroup
{
    Forward = 0,
    Backward = 1,
}
