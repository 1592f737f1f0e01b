/*
 * Builds fx game objects from prefabs by name. Build with a callback creates an FxBuildHandle
 * holding the callback, the current option flags and a new FxAsset, then starts an asynchronous
 * load through AssetsManager. CbLoadFxAsset then instantiates the prefab, attaches an FxCtrl and
 * reports through the handle. The parameterless Build runs the same path inside a BuildFxRequest
 * with a 120 second timeout. A failure after the asset loads drops the FxAsset's reference, and
 * the handle drops results when the scene has changed since the build began.
 */
using System;
using UnityEngine;
using Game.Core.Asset;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Fx {
public sealed class FxBuilder {

    public delegate void CbBuildFx(FxCtrl fxCtrl, FxException fxException, params object[] args);

    private FxBuilderOption _optionFlags;

    public FxBuilder(string fxName) {
        _optionFlags = FxBuilderOption.None;
        FxName       = fxName;
    }

    public string FxName {
        get;
        private set;
    }

    // 使用已載入的 fxAsset 建立一個 fx。
    public static FxCtrl BuildFromFxAsset(FxAsset fxAsset) {
        // Expects fxAsset to hold loaded data; it is handed to the new FxCtrl, whose OnCtrlDestroy
        // unloads it.
        AssetData assetData = fxAsset.GetFxLoaded();
        GameObject go = UnityEngine.Object.Instantiate(assetData.Asset) as GameObject;
        FxCtrl fxCtrl = null;
        try {
            fxCtrl = go.AddComponent<FxCtrl>();
            fxCtrl.Initiate(fxAsset);
        }
        catch (Exception e) {
            // A failed component setup destroys the half-built object and rethrows as code 1, with
            // the object and the error text.
            UnityEngine.Object.Destroy(go);
            throw new FxException(1, go, e.ToString());
        }
        return fxCtrl;
    }

    public void Build(CbBuildFx cb, params object[] args) {
        FxBuildHandle handle = new FxBuildHandle(cb, args);
        // Flags are copied now, so option changes made after this call do not affect the build in
        // flight.
        handle.OptionFlags = _optionFlags;
        handle.FxAsset = new FxAsset(FxName);
        handle.FxAsset.SetFxToLoad(ToFxUri(FxName));
        LoadFxAsset(handle);
    }

    public BuildFxRequest Build() {
        BuildFxRequest request =
            AsyncOpManager.Instance.CreateManagedAsyncOp<BuildFxRequest>(120f);
        if (request.Error == null) {
            request.Execute(this);
        }
        return request;
    }

    public bool HasBuilderOption(FxBuilderOption option) {
        return BitwiseFlagHelper.HasFlag((int)_optionFlags, (int)option);
    }

    public void SetBuilderOption(FxBuilderOption option) {
        _optionFlags = (FxBuilderOption)BitwiseFlagHelper.SetFlag((int)_optionFlags, (int)option);
    }

    public void UnsetBuilderOption(FxBuilderOption option) {
        _optionFlags = (FxBuilderOption)BitwiseFlagHelper.UnsetFlag((int)_optionFlags, (int)option);
    }

    private static AssetUri ToFxUri(string fxName) {
        string format = "{0}";
        string path = string.Format(format, FxPathDefine.Root);
        return new AssetUri(path, fxName, TypeControl.Prefab);
    }

    private void LoadFxAsset(FxBuildHandle handle) {
        AssetsManager.Instance.GetObject(
            handle.FxAsset.GetFxToLoad(),
            CbLoadFxAsset,
            handle
        );
    }

    private void CbLoadFxAsset(
        AssetData assetData,
        AssetException assetException,
        params object[] args) {

        FxBuildHandle handle = (FxBuildHandle)args[0];

        // Load failures skip instantiation and report code 4 with the asset error's message.
        if (assetException != null) {
            handle.Callback(null, new FxException(4, assetException.Message));
            return;
        }

        // Takes the asset reference before instantiating, so the finally block below can release
        // it on failure.
        handle.FxAsset.SetFxLoaded(assetData);

        FxCtrl fxCtrl = null;
        FxException fxException = null;
        try {
            fxCtrl = BuildFromFxAsset(handle.FxAsset);
            // The Hiding option deactivates the object right after instantiation, before the
            // user callback sees it.
            if (BitwiseFlagHelper.HasFlag((int)handle.OptionFlags, (int)FxBuilderOption.Hiding)) {
                fxCtrl.gameObject.SetActive(false);
            }
        }
        catch (FxException e) {
            fxException = e;
        }
        catch (Exception e) {
            fxException = new FxException(5, e.ToString());
        }
        finally {
            if (fxException != null) {
                handle.FxAsset.Unload();
            }
        }

        handle.Callback(fxCtrl, fxException);
    }

    private sealed class FxBuildHandle {
        /// <summary>
        /// Scene identity at the time Build was called, compared in Callback to detect a scene
        /// change.
        /// </summary>
        private Guid _loadedSceneUid;
        private string _loadedSceneName;
        private CbBuildFx _cb;
        private object[] _cbArgs;

        public FxBuildHandle(CbBuildFx cb, object[] cbArgs) {
            _loadedSceneUid  = GameRuntime.LoadedSceneUid;
            _loadedSceneName = GameRuntime.LoadedSceneName;
            _cb              = cb;
            _cbArgs          = cbArgs;
            OptionFlags      = FxBuilderOption.None;
            FxAsset          = null;
        }

        public FxBuilderOption OptionFlags {
            get;
            set;
        }

        public FxAsset FxAsset {
            get;
            set;
        }

        public void Callback(FxCtrl fxCtrl, FxException fxException) {
            // 場景已經切換過，不再通知使用者。
            if (_loadedSceneUid != GameRuntime.LoadedSceneUid) {
                if (fxCtrl != null) {
                    fxCtrl.Destroy();
                }
                TitanUtil.Log.Warn(
                    "Ignore user callback since the scene has been changed from '{0}' to '{1}'",
                    _loadedSceneName, GameRuntime.LoadedSceneName
                );
                return;
            }

            if (_cb != null) {
                try {
                    _cb(fxCtrl, fxException, _cbArgs);
                }
                catch (Exception e) {
                    // If the user callback throws, the fx it was given is destroyed and the error
                    // is only logged, so the exception does not propagate out of Callback.
                    if (fxCtrl != null) {
                        fxCtrl.Destroy();
                    }
                    DebugTracer.Error(
                        DebugTracer.KEY_ERROR,
                        "Failed to invoke user callback: {0}",
                        e.ToString()
                    );
                }
            }
        }
    }
}
}
