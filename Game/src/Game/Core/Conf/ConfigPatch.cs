using System.Collections.Generic;

namespace Game.Core.Conf
{
    /// <summary>
    /// Patch servers by name; PatchRoot and PatchBundlePath are set at start-up by the setup agent.
    /// </summary>
    public sealed class ConfigPatch : UnityEngine.ScriptableObject
    {
        [UnityEngine.SerializeField]
        private List<PatchServer> _patchServers = new List<PatchServer>();

        [System.NonSerialized]
        private string _patchRoot = string.Empty;
        [System.NonSerialized]
        private string _patchBundlePath = string.Empty;

        public string PatchRoot
        {
            get { return _patchRoot; }
            set { _patchRoot = value; }
        }

        public string PatchBundlePath
        {
            get { return _patchBundlePath; }
            set { _patchBundlePath = value; }
        }

        /// <summary>
        /// The server of that name, or null.
        /// </summary>
        public PatchServer this[string name]
        {
            get { return _patchServers.Find(p => p.Name == name); }
        }
    }

    [System.Serializable]
    public sealed class PatchServer
    {
        [UnityEngine.SerializeField]
        private string _name;
        [UnityEngine.SerializeField]
        private string _host;

        public string Name { get { return _name; } }

        public string Host { get { return _host; } }
    }
}
