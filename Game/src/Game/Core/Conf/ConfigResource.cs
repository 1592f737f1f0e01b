namespace Game.Core.Conf
{
    /// <summary>
    /// Editor resource settings: the bundle folder used when bundles are read from local files.
    /// </summary>
    public sealed class ConfigResource : UnityEngine.ScriptableObject
    {
        [UnityEngine.SerializeField]
        private string _bundleVersionPath;

        public string BundleVersionPath { get { return _bundleVersionPath; } }
    }
}
