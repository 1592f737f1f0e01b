namespace Game.Core.Gui.Component
{
    /// <summary>
    /// Error numbers the atlas assigning passes to SceneGlobal.ErrorHandle.
    /// </summary>
    public static class ERROR_TYPE
    {
        public const int UNCATCH_ERROR = 5;
        public const int ASSET_TYPE_MISMATCH = 6;
        public const int ATLAS_NOT_LOAD = 7;
    }
}
