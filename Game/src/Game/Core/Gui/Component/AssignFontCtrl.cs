using UnityEngine;
using Game.Core.Asset;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Gui.Component {
/// <summary>
/// Loads the font prefab named by usingFont from GuiPathDefine.FONTROOT and assigns its UIFont
/// to the UILabel, holding one reference count on the loaded font. Setted is true once the font
/// is assigned, or at once when no font is named.
/// </summary>
public class AssignFontCtrl : MonoBehaviour {

    [SerializeField]
    private UILabel _uiLabel;
    // 原本的字型名稱。
    public string usingFont = string.Empty;

    private string _assetUri = string.Empty;
    private bool _setted;

    public bool Setted {
        get {
            if (string.IsNullOrEmpty(usingFont)) {
                return true;
            }
            return _setted;
        }
    }

    private void Awake() {
        if (_uiLabel == null) {
            _uiLabel = this.gameObject.GetComponent<UILabel>();
        }

        if (string.IsNullOrEmpty(usingFont)) {
            return;
        }

        AssetUri contentUri = new AssetUri(GuiPathDefine.FONTROOT, usingFont, TypeControl.Prefab);
        AssetsManager.Instance.GetObject(contentUri, CbLoadFontFinish, usingFont);
    }

    private void OnDestroy() {
        if (GameRuntime.IsShuttingDown) {
            return;
        }
        if (_assetUri != string.Empty) {
            AssetsManager.Instance.DecreaseAssetRefCount(_assetUri);
            _assetUri = string.Empty;
        }
    }

    private void CbLoadFontFinish(AssetData assetData, AssetException exception, object[] args) {
        if (this == null || (string)args[0] != usingFont) {
            return;
        }

        GameObject go = assetData != null ? assetData.Asset as GameObject : null;
        UIFont font = go != null ? go.GetComponent<UIFont>() : null;
        if (font == null) {
            DebugTracer.Error(DebugTracer.KEY_ERROR, "font '{0}' load failed: {1}", usingFont, exception != null ? exception.Message : "no UIFont");
            return;
        }

        _assetUri = assetData.Uri;
        AssetsManager.Instance.IncreaseAssetRefCount(_assetUri);
        if (_uiLabel != null) {
            _uiLabel.bitmapFont = font;
        }
        _setted = true;
    }
}
}
