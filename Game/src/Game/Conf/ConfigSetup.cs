namespace Game.Conf
{
    /// <summary>
    /// Start-up setup: whether the version servers are asked (AskUris, in order), the offline
    /// defaults, and what start-up learned at run time.
    /// </summary>
    public sealed class ConfigSetup : UnityEngine.ScriptableObject
    {
        [UnityEngine.SerializeField]
        private bool _askable;
        [UnityEngine.SerializeField]
        private string[] _askUris;
        [UnityEngine.SerializeField]
        private DefaultSetup _default = new DefaultSetup();

        [System.NonSerialized]
        private RuntimeSetup _runtime = new RuntimeSetup();

        public bool Askable { get { return _askable; } }

        public string[] AskUris { get { return _askUris; } }

        public DefaultSetup Default { get { return _default; } }

        public RuntimeSetup Runtime { get { return _runtime; } }
    }
}
