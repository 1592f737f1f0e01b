namespace Game.Core.Async
{
    /// <summary>
    /// Error numbers of an op's internal error, the same numbers as AsyncOpExceptionNo.
    /// </summary>
    public enum AsyncOpError
    {
        ProcTimeout = AsyncOpExceptionNo.OP_TIMEOUT,
    }
}
