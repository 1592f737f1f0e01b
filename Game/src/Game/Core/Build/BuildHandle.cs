/*
 * Ties one build's user callback and arguments to the scene that was loaded when the build began.
 * BuilderBase fills OptionFlags and BuildAsset, sets Interrupted on the first asset failure, and
 * reports the ctrl or error through Callback.
 */
using UnityEngine;
using TitanUtil;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Build {
    /// <summary>
    /// Build handle.
    /// </summary>
    public class BuildHandle {
        #region InnerProperty
        private System.Guid _loadedSceneUid;
        private string _loadedSceneName;
        private BuilderOption _option;
        private BuilderBase.CbBuildDone _cb;
        private object[] _cbArgs;
        #endregion

        #region Construct
        public BuildHandle(BuilderBase.CbBuildDone cb, object[] cbArgs) {
            // Captured now so that Callback can detect a scene change that happens while loading.
            _loadedSceneUid = GameRuntime.LoadedSceneUid;
            _loadedSceneName = GameRuntime.LoadedSceneName;
            _cb = cb;
            _cbArgs = cbArgs;

            BuildAsset = null;
            Interrupted = false;
        }

        public BuilderOption OptionFlags {
            get;
            set;
        }
        
        public BuildAsset BuildAsset {
            get;
            set;
        }
        
        public bool Interrupted {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// If the scene has been changed, do not invoke user callback and destroy the ctrl if it has been built.
        /// </summary>
        /// <param name="ctrl">Ctrl.</param>
        /// <param name="exception">Exception.</param>
        public void Callback(CtrlBase ctrl, BuildException exception) {
            // After a scene change the ctrl is destroyed instead of delivered, and the user
            // callback never runs.
            if (_loadedSceneUid != GameRuntime.LoadedSceneUid) {
                if (ctrl != null) {
                    ctrl.Destroy();
                }

                Log.Warn("Ignore user callback since the scene has been changed from '{0}' to '{1}'", _loadedSceneName, GameRuntime.LoadedSceneName);
                return;
            }

            if (_cb != null) {
                try {
                    _cb(ctrl, exception, _cbArgs);
                } catch (System.Exception e) {
                    // If the user callback throws, its ctrl is destroyed and the error is logged,
                    // so the exception does not reach the builder.
                    if (ctrl != null) {
                        ctrl.Destroy();
                    }

                    DebugTracer.Error(DebugTracer.KEY_ERROR, "Failed to invoke user callback: {0}", e.ToString());
                }
            }
        }
    }
}
