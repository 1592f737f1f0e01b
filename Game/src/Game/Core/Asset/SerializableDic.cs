using System.Collections.Generic;

namespace Game.Core.Asset
{
    /// <summary>
    /// Dictionaries and the string list the asset bundle holder keeps in its asset file.
    /// </summary>
    [System.Serializable]
    public class SerializableDicOfStringString : Dictionary<string, string>
    {
    }

    [System.Serializable]
    public class SerializableDicOfStringStringList : Dictionary<string, SerializableDoubleListOfString>
    {
    }

    [System.Serializable]
    public class SerializableDicOfStringAssetBundleInfo : Dictionary<string, AssetBundleInfo>
    {
    }

    /// <summary>
    /// A list of strings; List gives the entries themselves.
    /// </summary>
    [System.Serializable]
    public class SerializableDoubleListOfString
    {
        [UnityEngine.SerializeField]
        private List<string> _list = new List<string>();

        public List<string> List { get { return _list; } }

        public int Count { get { return _list.Count; } }

        public string this[int index] { get { return _list[index]; } }

        public bool Contains(string item) { return _list.Contains(item); }

        public void Add(string item) { _list.Add(item); }
    }
}
