/*
 * Loads a UI atlas prefab through AssetsManager and assigns it, with a sprite name, to the
 * UISprite on the same object. SetAtlas releases the current atlas and records the request in
 * _curAssignData. Once the component is ready, it starts an asynchronous load, and
 * CbLoadAtlasFinish applies the result only if it still matches the latest request. The component
 * holds one reference count on the applied atlas, which RemoveAtlas releases on replace or
 * destroy. Requests made before Awake are stored and replayed from Awake, which also requests
 * usingAtlas from the atlas root.
 */
using UnityEngine;
using Game.Core;
using Game.Core.Asset;
using Game.Core.Gui;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;

namespace Game.Core.Gui.Component {
public class AssignAtlasCtrl : MonoBehaviour {

    public delegate void CompleteCallback(bool success, object[] args);

    // 在此物件身上的 ui sprite，我們用之來指定 atlas 和 sprite。
    [SerializeField]
    private UISprite _uiSprite;
    // 載入的 asset。
    private string _assetUri;
    // 若為 true，表示目前正在從網路上載入中，
    // 所以並不依緊伴著 atlas 來使用。
    private bool _loading;
    // 若為 true，表示本物件已經完全的 awake() 過了。
    // 換言之，這個物件身上有圖集和 sprite 這兩個東西可被操作了
    // 若為 false，表示所有的東西都尚未被操作過，可以直接進行指定
    // atlas 和 sprite name 的動作。
    //
    // 這個成員的目的，在於避免在尚未 awake() 的情況下還想要指定 atlas，
    // 這種狀況在現實中其實是不可行的。連 sprite 的存取都沒有有效的時候
    // 我們也很難對 sprite 進行操控。
    //
    // 所以此成員的功用，即是得到物件身上的所有元件有效與否，以避免在
    // aticlte 和 sprite 這兩個所需要的元件都可用前嘗試著去修改 atlas
    // 或是 sprite 的情形。這是一個目前取巧下所產生的不得以東西。
    private bool _ready;
    // 若為 true，表示已映照傳下來的圖片。
    // 所以本地端不依賴 prefab 中有先設定好了哪個圖集和圖片名稱。
    private bool _setted;
    // 表示當前應該要使用哪個圖集和圖片名稱，以及需由什麼目錄讀取。
    // 及存放了來自 SetAtlas 時所丟下來的資訊。
    private AssignAtlasData _curAssignData;

    // 是否略過 Awake，而不指定
    [SerializeField]
    private bool _ignoreAwakeAssign;
    /// <summary>
    /// When true, a newly loaded atlas keeps the sprite name read just before the swap instead of
    /// the requested one.
    /// </summary>
    [SerializeField]
    private bool _emptySprite;
    // 原本的圖集名稱。
    public string usingAtlas = string.Empty;
    // 原本的圖名。
    public string usingSprite = string.Empty;

    public AssignAtlasCtrl() {
    }

    // properties #############################################################
    public UIAtlas Atlas {
        get {
            return (_uiSprite == null) ? null :
                   _uiSprite.atlas;
        }

        // Ignored before Awake or when there is no UISprite; assigns only when the value differs.
        set {
            if (!this.Ready) {
                return;
            }

            if (_uiSprite == null) {
                return;
            }

            if (_uiSprite.atlas != value) {
                _uiSprite.atlas = value;
            }
        }
    }


    public string SpriteName {
        get {
            return (_uiSprite == null) ? string.Empty :
                   _uiSprite.spriteName;
        }

        set {
            if (!this.Ready) {
                return;
            }

            if (_uiSprite == null) {
                return;
            }

            if (_uiSprite.spriteName != value) {
                _uiSprite.spriteName = value;
            }
        }
    }

    // 本物件是否可操作了。
    // 在此物件身上的所有相關元件，應該都存在且可用。
    public bool Ready {
        get {
            return _ready;
        }
    }

    // 是否需要從網路下載，
    // 若此成員為 true，表示這個物件很可能在等待網路傳下來的 asset。
    public bool Loading {
        get {
            return _loading;
        }
    }

    // 是否已經完全映照過圖籍和圖名了。
    // 此成員在 usingAtlas == string.Empty 時，必定為 true
    // 若 usingAtlas == string.Empty 表示本物件身上沒有依緊任何圖集和物件。
    public bool Setted {
        get {
            if (_ignoreAwakeAssign) {
                return true;
            }

            if (usingAtlas == string.Empty) {
                return true;
            }

            return _setted;
        }

        private set {
            _setted  = value;
        }
    }

    public bool IgnoreAwakeAssign {
        get {
            return _ignoreAwakeAssign;
        }
    }

    // static methods ##########################################################

    // 從 AssignAtlasData 中載入圖集。
    public static void PreloadAtlas(AssignAtlasData data) {
        AssetUri contentUri = new AssetUri(
            data.path,
            data.atlasName,
            TypeControl.Prefab);

        // The data object travels as the callback argument so CbPreloadAtlasFinish can reach its
        // cb and args.
        AssetsManager.Instance.GetObject(
            contentUri,
            CbPreloadAtlasFinish, data
        );
    }
    // instances methods #######################

    // 設定任何傳進來的圖集與圖名。
    public void SetAtlas(AssignAtlasData data) {
        // On a repeat request, when the same atlas is already on the sprite and the stored request
        // matches by path, atlas and sprite name, nothing is reloaded. The stored request's
        // callback, not the new one's, is told it succeeded.
        if (
            this.Atlas != null &&
            this.Atlas.name == data.atlasName &&
            _curAssignData != null &&
            _curAssignData.Equals(data)) {

            if (_curAssignData.cb != null) {
                _curAssignData.cb(true, _curAssignData.args);
            }

            return;
        }

        // Releases the old atlas first; before Awake this does nothing, since Ready is false.
        this.RemoveAtlas();

        string path   = data.path;
        string loadingAtlas = data.atlasName;

        // Stored even when not ready, so Awake can replay it; it is also the value
        // CbLoadAtlasFinish checks results against.
        _curAssignData = data;

        if (this.Ready) {
            AssetUri contentUri = new AssetUri(
                path,
                loadingAtlas,
                TypeControl.Prefab
            );

            AssetsManager.Instance.GetObject(
                contentUri,
                CbLoadAtlasFinish,
                data
            );

            _loading = true;
        }
    }

    // 解掉目前連結到的圖集和圖片名稱。
    // NOTE: 此物件應該都是被 GuiPanel 所此用才是。
    public void RemoveAtlas() {
        if (!this.Ready) {
            return;
        }

        if (GameRuntime.IsShuttingDown) {
            // 離開遊戲的狀況下因為 asset 管理者有可能已經被解構掉了
            // 所以如果現在去解參考的話會出問題。
            return;
        }
        
        this.Atlas         = null;
        this.SpriteName    = string.Empty;

        // Gives back the single reference taken in CbLoadAtlasFinish.
        if (_assetUri != string.Empty) {
            AssetsManager.Instance.DecreaseAssetRefCount(_assetUri);
        }

        _assetUri = string.Empty;
    }

    // 強制删除相应的资源
    public void EnforceDeleteAtlas()
    {
        // Unlike RemoveAtlas, this does not check for shutdown, and it asks the manager to force
        // the release rather than decrement one reference.
        if (!this.Ready)
        {
            return;
        }
        this.Atlas = null;
        this.SpriteName = string.Empty;
        if (_assetUri != string.Empty)
        {
            AssetsManager.Instance.EnforceReleaseAsset(_assetUri);
        }
        _assetUri = string.Empty;
    }

    // 當 PreloadAtlas 完成後的 callback。
    private static void CbPreloadAtlasFinish(
        AssetData assetData,
        AssetException exception,
        object[] args) {

        AssignAtlasData d = args[0] as AssignAtlasData;

        // On success the callback runs first, then a reference is added to the loaded atlas uri.
        // On failure the callback hears false and the error is reported as uncaught.
        if (assetData != null) {
            if (d.cb != null) {
                d.cb(true, d.args);
            }

            // 写死
            AssetsManager.Instance.IncreaseAssetRefCount(
                assetData.Uri
            );

        }
        else {
            if (d.cb != null) {
                d.cb(false, d.args);
            }

            SceneGlobal.Instance.ErrorHandle(
                ERROR_TYPE.UNCATCH_ERROR,
                exception.Message
            );
        }
    }

    // Use this for initialization
    private void Awake () {
        // Falls back to the UISprite on this object when none is serialized.
        if (_uiSprite == null) {
            _uiSprite = this.gameObject.GetComponent<UISprite>();

            if (_uiSprite == null) {
                DebugTracer.Error(
                    DebugTracer.KEY_ERROR,
                    "This gameobject ({0}) dones't has UISprite"
                );
            }
        }

        _assetUri     = string.Empty;
        this.Setted      = false;
        _loading      = false;
        // From here on Atlas, SpriteName, SetAtlas and RemoveAtlas act instead of returning early.
        _ready           = true;

        // Replays a SetAtlas made before Awake that has not completed yet.
        if (_curAssignData != null &&
            _curAssignData.isDone == false) {
            this.SetAtlas(_curAssignData);
        }

        // This SetAtlas replaces _curAssignData unless it matches the request already applied, so
        // a replayed request's result is then dropped as stale.
        if (!string.IsNullOrEmpty(this.usingAtlas))
        {
            AssignAtlasData d = new AssignAtlasData();
            d.atlasName = this.usingAtlas;
            // Prefers the sprite name already on the UISprite and uses usingSprite only when that
            // is empty.
            if (this.SpriteName != string.Empty)
            {
                d.spriteName = this.SpriteName;
            }
            else
            {
                d.spriteName = this.usingSprite;
            }
            

            d.path = GuiPathDefine.ATLASROOT;

            this.SetAtlas(d);
        }
    }
    
    // Use this for initialization
    private void Start () {

    }

    // Update is called once per frame
    private void Update () {
        if (_loading == true) {
            return;
        }
    }
    
    private void OnDestroy () {
        if (GameRuntime.IsShuttingDown) {
            // 離開遊戲的狀況下因為 asset 管理者有可能已經被解構掉了
            // 所以如果現在去解參考的話會出問題。
            return;
        }

        this.RemoveAtlas();
    }

    private void CbLoadAtlasFinish(
        AssetData assetData,
        AssetException exception,
        object[] args) {

        AssignAtlasData d = args[0] as AssignAtlasData;

        // Results for a request superseded by a later SetAtlas are dropped without touching the
        // sprite or calling back.
        if (!_curAssignData.Equals(d)) {
            return;
        }

        if (assetData != null) {
            GameObject go  = assetData.Asset as GameObject;

            if (go == null) {
                // NOTE: Maybe something wrong in here...
                SceneGlobal.Instance.ErrorHandle(
                    ERROR_TYPE.ASSET_TYPE_MISMATCH,
                    (exception != null) ? exception.Message : assetData.Uri);
                if (_curAssignData.cb != null) {
                    _curAssignData.cb(false, _curAssignData.args);
                }
                return;
            }

            UIAtlas atlas = go.GetComponent<UIAtlas>();

            // If the prefab has no UIAtlas, nothing is assigned and no callback runs, though the
            // request is still marked done below.
            if (atlas != null && this.Ready) {
                string fallbackSpriteName = SpriteName;
                this.Atlas      = atlas;
                if (_emptySprite == false)
                {
                    this.SpriteName = _curAssignData.spriteName;
                }
                else
                {
                    this.SpriteName = fallbackSpriteName;
                }
                
                // _assetUri now names the one atlas this component holds a reference on, which
                // RemoveAtlas later releases.
                _assetUri = assetData.Uri;
                AssetsManager.Instance.IncreaseAssetRefCount(_assetUri);
                // Lets an attached sprite animation rebuild its sprite list from the newly
                // assigned atlas.
                if (this.gameObject.GetComponent<UISpriteAnimation>() != null)
                {
                    this.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
                }
                if (_curAssignData.cb != null) {
                    _curAssignData.cb(true, _curAssignData.args);
                }
                Setted = true;
            }
        }
        else {
            if (_curAssignData.cb != null) {
                _curAssignData.cb(false, _curAssignData.args);
            }
            SceneGlobal.Instance.ErrorHandle(
                    ERROR_TYPE.ATLAS_NOT_LOAD,
                    exception.Message);
        }

        // Reached both on success and on load failure, but not on a type mismatch, which returns
        // above.
        _loading = false;

        // Marks the request as finished so Awake does not replay it.
        _curAssignData.isDone = true;
    }
}

/// <summary>
/// Request naming which atlas to load, from which folder and which sprite to show, plus a
/// completion callback and its arguments.
/// </summary>
public class AssignAtlasData {
    public string path;
    public string atlasName;
    public string spriteName;
    public AssignAtlasCtrl.CompleteCallback cb;
    public object[] args;

    public bool isDone;

    /// <summary>
    /// Equality looks only at path, atlas and sprite name; callback, arguments and isDone are
    /// ignored, so two requests differing only in callback match.
    /// </summary>
    public override bool Equals(object obj)
    {
        AssignAtlasData other = (AssignAtlasData) obj;

        if (other == null)
            return false;

        if (this.path != other.path)
            return false;

        if (this.atlasName != other.atlasName)
            return false;

        if (this.spriteName != other.spriteName)
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
}
