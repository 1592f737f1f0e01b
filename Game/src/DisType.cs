/// <summary>
/// 断线类型。
/// </summary>
public enum DisType
{
    /// <summary>
    /// Values are compared as numbers, so keep 0 and 1 stable when adding kinds.
    /// </summary>
    Exception = 0,
    Disconnect = 1,
}
