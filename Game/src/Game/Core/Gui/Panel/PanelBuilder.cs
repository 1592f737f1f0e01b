using UnityEngine;


using Game.Core.Asset;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Util;

namespace Game.Core.Gui.Panel
{
    /// <summary>
    /// Loads a panel prefab through AssetsManager and wraps the instance in a PanelCtrl. The asset
    /// is unloaded when the build fails.
    /// </summary>
    public class PanelBuilder
    {
        public delegate void CbBuildPanel(PanelCtrl panelCtrl, PanelException panelException, params object[] args);

        /// <summary>
        /// A handle for combine the parameters of user callback.
        /// </summary>
        private sealed class PanelBuildHandle
        {
            /// <summary>
            /// Holds the caller's callback and args through the asset load so they come back with
            /// the result.
            /// </summary>
            private CbBuildPanel _cb;
            private object[]     _cbArgs;

            public PanelBuildHandle(CbBuildPanel cb, object[] cbArgs)
            {
                PanelAsset = null;
                _cb        = cb;
                _cbArgs    = cbArgs;
            }

            public PanelAsset PanelAsset { get; set; }

            /// <summary>
            /// A throwing user callback is logged and swallowed, so it cannot break the asset
            /// manager's callback chain.
            /// </summary>
            public void Callback(PanelCtrl panelCtrl, PanelException panelException)
            {
                if(_cb == null)
                {
                    return;
                }

                try
                {
                    _cb(panelCtrl, panelException, _cbArgs);
                }
                catch(System.Exception e)
                {
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "Failed to invoke user callback: {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Game.Core.Gui.Panel.PanelBuilder"/> class.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public PanelBuilder(string panelName)
        {
            this.PanelName = panelName;
        }

        /// <summary>
        /// Gets the panel name.
        /// </summary>
        /// <value>The panel name.</value>
        public string PanelName { get; private set; }

        /// <summary>
        /// Builds the panel controller from loaded panel asset.
        /// </summary>
        /// <returns>The from loaded panel asset.</returns>
        /// <param name="panelAsset">Panel asset which is loaded.</param>
        public static PanelCtrl BuildFromLoadedAsset(PanelAsset panelAsset)
        {
            // Expects SetPanelLoaded to have been called. Both the first build and a clone go
            // through this.
            AssetData assetData = panelAsset.GetPanelLoaded();

            // If the asset is not a GameObject, panelGo is null and GetAddComponent throws, which
            // is reported as INITIATE_FAILED.
            Object panelAssetObj = GameObject.Instantiate(assetData.Asset);

            GameObject panelGo = panelAssetObj as GameObject;

            // Initiate panel controller.
            PanelCtrl panelCtrl = null;

            try
            {
                panelCtrl = panelGo.GetAddComponent<PanelCtrl>();

                panelCtrl.Initiate(panelAsset, panelAsset.PanelName);
            }
            catch(System.Exception e)
            {
                // The half-built instance is destroyed before throwing. Unloading the asset is
                // left to the caller.
                GameObject.Destroy(panelGo);
                throw new PanelException(PanelException.INITIATE_FAILED, panelGo, e.ToString());
            }

            return panelCtrl;
        }

        /// <summary>
        /// Asynchronous builds the panel controller.
        /// </summary>
        /// <param name="cb">Callback function.</param>
        /// <param name="args">Parameters for callback.</param>
        public void Build(CbBuildPanel cb, params object[] args)
        {
            // Create an asynchronous build operation with callback parameter.
            PanelBuildHandle handle = new PanelBuildHandle(cb, args);

            handle.PanelAsset = new PanelAsset(PanelName);

            handle.PanelAsset.SetPanelToLoad(ToPanelUri(PanelName));

            // Load panel.
            LoadPanelToBuild(handle);
        }

        /// <summary>
        /// Build panel controller.
        /// </summary>
        public BuildPanelRequest Build()
        {
            // Managed op with a 120 second timeout. Execute is skipped when creation already
            // reported an error.
            BuildPanelRequest req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BuildPanelRequest>(120f);
            if(req.Error == null)
            {
                req.Execute(this);
            }
            return req;
        }

        /// <summary>
        /// Converts the panel information to a panel uri.
        /// </summary>
        /// <returns>The panel uri.</returns>
        /// <param name="panelName">Panel name.</param>
        private static AssetUri ToPanelUri(string panelName)
        {
            string assetPath = GuiPathDefine.PANELROOT;
            string assetName = panelName;

            AssetUri assetUri = new AssetUri(assetPath, assetName, TypeControl.Prefab);

            return assetUri;
        }

        private void LoadPanelToBuild(PanelBuildHandle handle)
        {
            SingletonBase<AssetsManager>.Instance.GetObject(handle.PanelAsset.GetPanelToLoad(), CbLoadPanelToBuild, handle);
        }

        /// <summary>
        /// Raises the LoadPanelToBuild event.
        /// </summary>
        /// <param name="assetData">Asset data.</param>
        /// <param name="assetException">Asset exception.</param>
        /// <param name="args">Arguments.</param>
        private void CbLoadPanelToBuild(AssetData assetData, AssetException assetException, params object[] args)
        {
            // args[0] is always the handle, because LoadPanelToBuild passes it as the asset
            // manager's user argument.
            PanelBuildHandle handle = (PanelBuildHandle)args[0];

            if(assetData == null)
            {
                // Load failed, so the callback gets no controller and the asset exception's
                // message.
                handle.Callback(null, new PanelException(PanelException.INTERNAL_ASSET_ERROR, assetException.Message));
                return;
            }

            handle.PanelAsset.SetPanelLoaded(assetData);

            PanelCtrl     panelCtrl = null;
            PanelException e        = null;

            // Start to build panel controller.
            try
            {
                panelCtrl = PanelBuilder.BuildFromLoadedAsset(handle.PanelAsset);
            }
            catch (PanelException panelException)
            {
                e = panelException;
            }
            catch (System.Exception ex)
            {
                e = new PanelException(PanelException.INTERNAL_UNHANDLED_ERROR, ex.ToString());
            }
            finally
            {
                // Unloads only on failure. On success the PanelCtrl owns the asset and unloads it
                // when destroyed.
                if(e != null)
                {
                    // Unload panel if error.
                    handle.PanelAsset.UnloadPanel();
                }
            }

            // Invoke user callback.
            handle.Callback(panelCtrl, e);
        }
    }
}
