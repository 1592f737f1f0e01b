using UnityEngine;

using Game.Core.Async;
using Game.Core.Asset;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Core.Scene;

namespace Game.Core.Gui.Panel
{
    /// <summary>
    /// Owns the loaded PanelAsset and unloads it when destroyed.
    /// </summary>
    public class PanelCtrl : CtrlBase
    {
        private PanelAsset _panelAsset;
        private string     _panelName;

        /// <summary>
        /// Awakes this instance.
        /// </summary>
        private void Awake()
        {
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        private void Update()
        {
        }

        /// <summary>
        /// Intercepted when invoke CtrlBase.Initiate().
        /// </summary>
        /// <param name="args">The parameters to the interception.</param>
        protected override void OnCtrlInitiate(params object[] args)
        {
            // Order set by PanelBuilder.BuildFromLoadedAsset: asset first, then panel name.
            _panelAsset = args[0] as PanelAsset;
            _panelName  = args[1] as string;
        }

        /// <summary>
        /// Intercepted when GameObject.OnDestroy() is called.
        /// </summary>
        protected override void OnCtrlDestroy()
        {
            // Nothing is unloaded during shutdown.
            if(GameRuntime.IsShuttingDown)
            {
                return;
            }

            // Unload panel.
            _panelAsset.UnloadPanel();
            _panelAsset = null;
        }

        /// <summary>
        /// Intercepted when invoke CtrlBase.Clone().
        /// </summary>
        protected override CtrlBase OnCtrlClone()
        {
            PanelCtrl    panelCtrl  = null;
            PanelAsset   panelAsset = null;

            try
            {
                // Each clone gets its own asset handle so that destroying one clone unloads only
                // its own copy.
                panelAsset = _panelAsset.Clone();
                panelCtrl  = PanelBuilder.BuildFromLoadedAsset(panelAsset);
            }
            catch(System.Exception e)
            {
                if(panelAsset != null)
                {
                    // Releases the cloned handle before rethrowing so a failed clone does not keep
                    // it loaded.
                    panelAsset.UnloadPanel();
                }
                throw e;
            }

            return panelCtrl;
        }

        /// <summary>
        /// Intercepted when invoke CtrlBase.ToString().
        /// </summary>
        /// <returns>The ctrl name.</returns>
        protected override string ToCtrlName()
        {
            return _panelName;
        }
    }
}
