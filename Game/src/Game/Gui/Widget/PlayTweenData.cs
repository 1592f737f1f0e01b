/// <summary>
/// One UIPlayTween with the tween groups it plays forward and in reverse, and the input-lock key
/// held while it plays.
/// </summary>
public class PlayTweenData
{
    private readonly string _lockKey;

    public PlayTweenData(string lockKey, UIPlayTween playTween, int forwardTweenGroup, int reverseTweenGroup)
    {
        _lockKey = lockKey;
        PlayTween = playTween;
        ForwardTweenGroup = forwardTweenGroup;
        ReverseTweenGroup = reverseTweenGroup;
    }

    public UIPlayTween PlayTween { get; private set; }

    public int ForwardTweenGroup { get; private set; }

    public int ReverseTweenGroup { get; private set; }

    /// <summary>Lock key for one direction, e.g. "CreditHistoryTween_Forward".</summary>
    public string GetLockKey(bool isForward)
    {
        return _lockKey + (isForward ? "_Forward" : "_Reverse");
    }
}
