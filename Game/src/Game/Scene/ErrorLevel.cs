namespace Game.Scene
{
    /// <summary>
    /// Error numbers that scenes pass to SceneGlobal.ErrorHandle when loading fails.
    /// </summary>
    public static class ErrorLevel
    {
        public const int ERROR_ZERO = 0;
        public const int LOAD_PANEL = 1;
    }

    /// <summary>
    /// Error kinds passed to SceneGlobal.ErrorHandle as numbers.
    /// </summary>
    public enum ErrorType : uint
    {
        AudioLoading = 2,
    }
}
