namespace Game.Core.Asset
{
    /// <summary>
    /// Asset error number used by the asset manager for an empty file name or address.
    /// </summary>
    public static class EAssetErrorCode
    {
        public const int kInvalidAssetPath = AssetExceptionNo.LOAD_OBJECT_FILE_OR_ADDRESS_EMPTY;
    }
}
