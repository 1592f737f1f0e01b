using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Core.Common;
using Game.Core.Async;
using Game.Core.Util;
using Game.Core.Asset;
using Game.Core.Res;

namespace Game.Core.Build {
    /// <summary>
    /// Controller builder.
    /// </summary>
    public abstract class BuilderBase {
        #region CtreatedDelegate

        /// <summary>
        /// Occurs when controller built.
        /// </summary>
        public delegate void CbBuildDone(CtrlBase ctrl, BuildException exception, params object[] args);
        
        #endregion // Created Delegate
        
        #region InnerProperty
        /// <summary>
        /// A build request that has not finished after 120 seconds fails as a timeout.
        /// </summary>
        private const float TIME_BUILD_OPERATION_TIMEOUT = 120.0f;              // build operation timeout in seconds
        private BuilderOption _optionFlags;					                    // builder option flags
        private Dictionary<string, BuildFileStruct> _filesToBuild;              // files to build
        #endregion // Inner Property
        
        public BuilderBase() {
            _filesToBuild = new Dictionary<string, BuildFileStruct>();
        }
        

        /// <summary>
        /// Build a target Ctrl concurrently, and invokes the callback deledate while completed.
        /// </summary>
        /// <param name="cb">User callback.</param>
        /// <param name="args">Arguments.</param>
        public virtual void Build(CbBuildDone cb, params object[] args) {
            BuildHandle    handle = new BuildHandle(cb, args);
            
            // initiate the handle
            {
                handle.OptionFlags = _optionFlags;
                
                handle.BuildAsset = new BuildAsset();
                
                // The asset keys files by bare file name, the name BuildFromAsset reads them by, so
                // a name is loaded once even if it was added with two extensions.
                foreach (BuildFileStruct bfs in _filesToBuild.Values) {
                    AssetUri fileUri = ToFileUri(bfs.FileName, bfs.FileExt);
                    handle.BuildAsset.AddFileToLoad(bfs.FileName, fileUri);
                }
                
                handle.BuildAsset.ResUid = ToResUid();
            }
            
            // try cache mechanism first
            {
                // A cached prototype is cloned instead of loading files again. The lookup uses
                // ResType, which is still its default of 0 at this point.
                UnityEngine.Object obj = SingletonBase<ResManager>.Instance.Pool.TryGetResPrototype(handle.BuildAsset.ResType, handle.BuildAsset.ResUid);
                
                if (obj != null) {
                    CtrlBase ctrl = CtrlBase.Clone(obj as CtrlBase);
                    
                    // By default, the GameObject instanced is active; the prototype itself is kept hidden.
                    ctrl.gameObject.SetActive(!BitwiseFlagHelper.HasFlag((int)handle.OptionFlags, (int)BuilderOption.Hiding));
                    
                    // Pass on the asset to user
                    handle.Callback(ctrl, null);
                } else {
                    // Cache miss, need to load asset first
                    LoadAsset(handle);
                }
            }
        }

        /// <summary>
        /// Build a Ctrl asynchronously, it's an asynchronous request and returns the request immediately.
        /// It will call CbBuildRequest() while packaged completes after asynchronous request completes.
        /// </summary>
        public BuildRequest Build() {
            // If creating the request already fails, it is returned without executing, and the
            // caller must check Error.
            BuildRequest req = SingletonBase<AsyncOpManager>.Instance.CreateManagedAsyncOp<BuildRequest>(TIME_BUILD_OPERATION_TIMEOUT);
            if (req.Error == null) {
                req.Execute(this);
            }
            return req;
        }

        /// <summary>
        /// Check whether the target builder has the specified option.
        /// </summary>
        /// <param name="option">Option.</param>
        public bool HasBuilderOption(BuilderOption option) {
            return BitwiseFlagHelper.HasFlag((int)_optionFlags, (int)option);
        }

        /// <summary>
        /// Set the builder option flag.
        /// </summary>
        /// <param name="option">Option.</param>
        public void SetBuilderOption(BuilderOption option) {
            _optionFlags = (BuilderOption)BitwiseFlagHelper.SetFlag((int)_optionFlags, (int)option);
        }

        /// <summary>
        /// Unset the builder option flag.
        /// </summary>
        /// <param name="option">Option.</param>
        public void UnsetBuilderOption(BuilderOption option) {
            _optionFlags = (BuilderOption)BitwiseFlagHelper.UnsetFlag((int)_optionFlags, (int)option);
        }

        /// <summary>
        /// Adds the file by name.
        /// </summary>
        /// <param name="fileName">File name.</param>
        public void AddFileToBuild(string fileName) {
            AddFileToBuild(fileName, string.Empty);
        }

        /// <summary>
        /// Adds the file by file name and ext.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="fileExt">File ext.</param>
        public void AddFileToBuild(string fileName, string fileExt) {
            // Throws on a null fileName, and rejects only an empty one.
            if (fileName.Equals(string.Empty)) {
                Log.Warn("BuilderBase : You can't add empty fileName to Builder.");
                return;
            }

            BuildFileStruct bfs = new BuildFileStruct(fileName, fileExt);
            // Adding a file with the same name and extension again is ignored.
            if (!_filesToBuild.ContainsKey(bfs.ToString())) {
                _filesToBuild[bfs.ToString()] = bfs;
            }
        }

        // Return the unique id
        protected virtual string ToResUid() {
            string resUid = string.Empty;
            foreach (BuildFileStruct bfs in _filesToBuild.Values) {
                // The order follows dictionary enumeration, so the same files added in a different
                // order may give a different id.
                resUid = string.Format("{0}_{1}", resUid, bfs.ToString());
            }
            return resUid;
        }
        
        // Build the ctrl from asset synchronously
        protected virtual CtrlBase BuildFromAsset(BuildAsset asset) {
            Log.Warn("If you use base.BuildFromAsset it will set CtrlBase not Ctrl!");
            
            GameObject gameObj = new GameObject();
            CtrlBase ctrl = null;
            try {
                ctrl = gameObj.AddComponent<CtrlBase>();
                ctrl.Initiate(asset);
            } catch (System.Exception e) {
                GameObject.Destroy(gameObj);
                // The destroyed GameObject is passed as the message argument.
                throw new BuildException(BuildException.E_BUILD_FAIL_OF_CTRL, gameObj, e.ToString());
            }
            
            return ctrl;
        }
        
        // Return the local, raw asset file uri by fileName
        protected virtual AssetUri ToFileUri(string fileName, string fileExt) {
            Log.Warn("If you use base.ToFileUri that address is wrong");
            return new AssetUri(Application.dataPath, fileName, TypeControl.Prefab, fileExt);
        }
        
        // Load runtime asset source
        protected virtual void LoadAsset(BuildHandle handle) {
            // load file by asset managers
            foreach (KeyValuePair<string, AssetUri> kv in handle.BuildAsset.IterateFilesToLoad()) {
                // Each file reports back separately through CbLoadAsset, with the handle and its
                // key as arguments.
                SingletonBase<AssetsManager>.Instance.GetObject(kv.Value, CbLoadAsset, handle, kv.Key);
            }
        }
        
        // When asset load complete, maybe fail or success, this method would be called
        protected virtual void CbLoadAsset(AssetData assetData, AssetException assetException, params object[] args) {
            BuildHandle     handle = (BuildHandle)args[0];
            
            // Verify the procedure result
            if (assetException != null && !handle.Interrupted) {
                handle.Interrupted = true;
                handle.Callback(null, new BuildException(BuildException.E_INTERNAL_ASSET_ERROR, assetException.Message));
            }
            
            if (handle.Interrupted) {
                // Releases the references gathered so far. The assetData from this callback is
                // never added, so it is not released here.
                handle.BuildAsset.Unload();
                return;
            }
            
            // The specified asset loaded
            string fileName = (string)args[1];
            handle.BuildAsset.AddFileLoaded(fileName, assetData);
            
            // Nexessary raw files to build controller are all loaded
            if (handle.BuildAsset.IsLoaded()) {
                CtrlBase ctrl = null;
                BuildException exception = null;

                try {
                    ctrl = BuildFromAsset(handle.BuildAsset);
                } catch (BuildException e) {
                    exception = e;
                } catch (System.Exception e) {
                    exception = new BuildException(BuildException.E_INTERNAL_UNHANDLED_ERROR, e.ToString());
                } finally {
                    // On failure the asset references are released; on success the ctrl keeps
                    // them.
                    if (exception != null) {
                        handle.BuildAsset.Unload();
					}
				}

                // Hiding holds for a ctrl built from its files as for one cloned from the prototype.
                if (ctrl != null && BitwiseFlagHelper.HasFlag((int)handle.OptionFlags, (int)BuilderOption.Hiding)) {
                    ctrl.gameObject.SetActive(false);
                }

                // The prototype is a hidden copy taken before the user gets the ctrl, so what the
                // user does to its ctrl does not reach later clones.
                CtrlBase prototype = null;
                if (ctrl != null && BitwiseFlagHelper.HasFlag((int)handle.OptionFlags, (int)BuilderOption.PreservePrototype)) {
                    prototype = CtrlBase.Clone(ctrl);
                    prototype.gameObject.SetActive(false);
                }

                // Pass on the asset to continue the building
                handle.Callback(ctrl, exception);

                // Cache mechanism
                if (prototype != null) {
                    // We don't need trace the caching callback
                    System.Collections.Generic.Dictionary<string, UnityEngine.Object> addressMapping = new System.Collections.Generic.Dictionary<string, UnityEngine.Object>();
                    SingletonBase<ResManager>.Instance.Pool.Cache(handle.BuildAsset.ResType, handle.BuildAsset.ResUid, prototype, addressMapping);
                }
            }
        }
    }
}
