namespace Game.Core.Common
{
    /// <summary>
    /// Folders of the game's assets, relative to AssetBundlePath.Host ("Assets/Game/" when not
    /// loading from asset bundles): ngui for panels, atlases and fonts, sound for bgm, sfx and
    /// voice, art for fx and scenes.
    /// </summary>
    public static class FilePath
    {
        public const string GuiPath = "ngui";
        public const string AudioPath = "sound";
        public const string ArtPath = "art";
    }
}
