using System.Collections.Generic;
using Game.Core.Asset;

namespace Game.Core.Audio
{
    /// <summary>
    /// The clips of one audio ctrl: the uris to load and, once loaded, one counted reference on
    /// each clip. Each AudioAsset must be unloaded once to release its clips.
    /// </summary>
    public sealed class AudioAsset
    {
        private readonly Dictionary<string, AssetUri> _clipsToLoad = new Dictionary<string, AssetUri>();
        private readonly Dictionary<string, AssetData> _clipsLoaded = new Dictionary<string, AssetData>();

        public AudioAsset(AudioType audioType)
        {
            AudioType = audioType;
        }

        public AudioType AudioType { get; private set; }

        public void AddClipToLoad(string clipName, AssetUri clipUri)
        {
            _clipsToLoad[clipName] = clipUri;
        }

        public IEnumerable<KeyValuePair<string, AssetUri>> IterateClipsToLoad()
        {
            foreach (KeyValuePair<string, AssetUri> kv in _clipsToLoad)
            {
                yield return kv;
            }
        }

        /// <summary>
        /// Takes a reference on the clip, releasing the one held before under the same name.
        /// </summary>
        public void SetClipLoaded(string clipName, AssetData clipData)
        {
            UnloadClip(clipName);
            AssetsManager.Instance.IncreaseAssetRefCount(clipData);
            _clipsLoaded[clipName] = clipData;
        }

        public bool HasClipLoaded(string clipName)
        {
            return _clipsLoaded.ContainsKey(clipName);
        }

        /// <summary>
        /// Throws E_NO_CLIP_LOADED for a clip that is not loaded.
        /// </summary>
        public AssetData GetClipLoaded(string clipName)
        {
            AssetData data;
            if (!_clipsLoaded.TryGetValue(clipName, out data))
            {
                throw new AudioException(AudioException.E_NO_CLIP_LOADED, clipName);
            }
            return data;
        }

        public IEnumerable<KeyValuePair<string, AssetData>> IterateClipsLoaded()
        {
            foreach (KeyValuePair<string, AssetData> kv in _clipsLoaded)
            {
                yield return kv;
            }
        }

        /// <summary>
        /// Every clip to load has been loaded.
        /// </summary>
        public bool IsLoaded()
        {
            foreach (string clipName in _clipsToLoad.Keys)
            {
                if (!_clipsLoaded.ContainsKey(clipName))
                {
                    return false;
                }
            }
            return true;
        }

        public void Unload()
        {
            List<string> names = new List<string>(_clipsLoaded.Keys);
            for (int i = 0; i < names.Count; ++i)
            {
                UnloadClip(names[i]);
            }
        }

        /// <summary>
        /// The clone takes its own references on the same loaded clips.
        /// </summary>
        public AudioAsset Clone()
        {
            AudioAsset clone = new AudioAsset(AudioType);
            foreach (KeyValuePair<string, AssetUri> kv in _clipsToLoad)
            {
                clone.AddClipToLoad(kv.Key, kv.Value);
            }
            foreach (KeyValuePair<string, AssetData> kv in _clipsLoaded)
            {
                clone.SetClipLoaded(kv.Key, kv.Value);
            }
            return clone;
        }

        private void UnloadClip(string clipName)
        {
            AssetData data;
            if (!_clipsLoaded.TryGetValue(clipName, out data))
            {
                return;
            }
            AssetsManager.Instance.DecreaseAssetRefCount(data);
            _clipsLoaded.Remove(clipName);
        }
    }
}
