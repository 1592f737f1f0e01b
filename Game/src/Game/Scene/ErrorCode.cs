namespace Game
{
    /// <summary>
    /// Result and error numbers: ERR_SUCCEED is the server's success result, the others are the
    /// load failures scenes pass to SceneGlobal.ErrorHandle.
    /// </summary>
    public static class ErrorCode
    {
        public const int ERR_SUCCEED = 0;
        public const int LOAD_SOUND = 3;
        public const int RetryLoadAssetBundle = 4;
    }
}
