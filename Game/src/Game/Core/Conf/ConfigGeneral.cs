namespace Game.Core.Conf
{
    /// <summary>
    /// General client settings: the bundle version "country.appType.code" checked against the
    /// version server, the frame rate and the asset cache size in MB.
    /// </summary>
    public sealed class ConfigGeneral : UnityEngine.ScriptableObject
    {
        public string bundleVersion;
        public int TargetFrameRate;
        public int MaximumAvailableDiskSpace;
    }
}
