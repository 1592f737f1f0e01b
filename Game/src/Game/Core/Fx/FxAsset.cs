/*
 * Tracks one fx prefab by name: the uri it should be loaded from and the loaded asset data. It
 * holds one asset reference count on that data from SetFxLoaded until Unload.
 */
using Game.Core.Asset;

namespace Game.Core.Fx {
public sealed class FxAsset {

    // 準備要載入的 fx。
    private AssetUri _fxToLoad;
    // 已載入的 fx。
    private AssetData _fxLoaded;

    public FxAsset(string fxName) {
        FxName    = fxName;
        _fxToLoad = null;
        _fxLoaded = null;
    }

    public string FxName {
        get;
        private set;
    }

    public void SetFxToLoad(AssetUri fxUri) {
        _fxToLoad = fxUri;
    }

    public void SetFxLoaded(AssetData fxData) {
        // Replacing a loaded asset first gives back the old reference; passing the same data again
        // nets zero change (minus one, then plus one).
        if (IsFxLoaded()) {
            UnloadFx();
        }
        AssetsManager.Instance.IncreaseAssetRefCount(fxData);
        _fxLoaded = fxData;
    }

    public AssetUri GetFxToLoad() {
        return _fxToLoad;
    }

    public AssetData GetFxLoaded() {
        return _fxLoaded;
    }

    public bool IsLoaded() {
        if (!IsFxLoaded()) {
            return false;
        }
        return true;
    }

    public void Unload() {
        UnloadFx();
    }

    /// <summary>
    /// The clone takes its own reference, so the original and the clone must each be unloaded.
    /// </summary>
    public FxAsset Clone() {
        FxAsset clone = new FxAsset(FxName);
        if (_fxToLoad != null) {
            clone.SetFxToLoad(_fxToLoad);
        }
        if (_fxLoaded != null) {
            clone.SetFxLoaded(_fxLoaded);
        }
        return clone;
    }

    private bool IsFxLoaded() {
        return _fxLoaded != null;
    }

    private void UnloadFx() {
        if (!IsFxLoaded()) {
            return;
        }
        AssetsManager.Instance.DecreaseAssetRefCount(_fxLoaded);
        _fxLoaded = null;
    }
}
}
