using Game.Core.Asset;

namespace Game.Core.Gui.Panel
{
    /// <summary>
    /// The prefab of one panel: the uri to load and, once loaded, one counted reference to it.
    /// Each PanelAsset holding a loaded prefab must be unloaded once to release it.
    /// </summary>
    public sealed class PanelAsset
    {
        private AssetUri _panelToLoad;
        private AssetData _panelLoaded;

        public PanelAsset(string panelName)
        {
            PanelName = panelName;
            _panelToLoad = null;
            _panelLoaded = null;
        }

        public string PanelName { get; private set; }

        public void SetPanelToLoad(AssetUri panelUri)
        {
            _panelToLoad = panelUri;
        }

        public AssetUri GetPanelToLoad()
        {
            return _panelToLoad;
        }

        /// <summary>
        /// Releases a prefab held before, then takes a reference on the new one.
        /// </summary>
        public void SetPanelLoaded(AssetData panelData)
        {
            if (_panelLoaded != null)
            {
                UnloadPanel();
            }
            AssetsManager.Instance.IncreaseAssetRefCount(panelData);
            _panelLoaded = panelData;
        }

        public AssetData GetPanelLoaded()
        {
            return _panelLoaded;
        }

        /// <summary>
        /// Safe to call again; the count drops only while a prefab is held.
        /// </summary>
        public void UnloadPanel()
        {
            if (_panelLoaded == null)
            {
                return;
            }
            AssetsManager.Instance.DecreaseAssetRefCount(_panelLoaded);
            _panelLoaded = null;
        }

        /// <summary>
        /// The clone takes its own reference on the same loaded prefab.
        /// </summary>
        public PanelAsset Clone()
        {
            PanelAsset clone = new PanelAsset(PanelName);
            if (_panelToLoad != null)
            {
                clone.SetPanelToLoad(_panelToLoad);
            }
            if (_panelLoaded != null)
            {
                clone.SetPanelLoaded(_panelLoaded);
            }
            return clone;
        }
    }
}
