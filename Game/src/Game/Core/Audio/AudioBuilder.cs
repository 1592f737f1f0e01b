using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Asset;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Core.Audio
{
    /// <summary>
    /// Loads the named clips of one audio type through AssetsManager and builds an AudioCtrl
    /// holding them. Clips live under AudioPathDefine's folder of the type (bgm, sound, voice).
    /// </summary>
    public sealed class AudioBuilder
    {
        public delegate void CbBuildAudio(AudioCtrl audioCtrl, AudioException audioException, params object[] args);

        private readonly List<string> _clipsToBuild = new List<string>();

        public AudioBuilder(AudioType audioType)
        {
            AudioType = audioType;
        }

        public AudioType AudioType { get; private set; }

        /// <summary>
        /// Adding the same clip again is ignored; an empty name is refused.
        /// </summary>
        public void AddClipToBuild(string clipName)
        {
            if (string.IsNullOrEmpty(clipName))
            {
                TitanUtil.Log.Warn("AudioBuilder : You can't add empty clip name to Builder.");
                return;
            }
            if (!_clipsToBuild.Contains(clipName))
            {
                _clipsToBuild.Add(clipName);
            }
        }

        /// <summary>
        /// Builds an AudioCtrl on a new GameObject from a loaded asset; the ctrl owns the asset.
        /// </summary>
        public static AudioCtrl BuildFromAudioAsset(AudioAsset audioAsset)
        {
            GameObject go = new GameObject(string.Format("Audio({0})", audioAsset.AudioType));
            AudioCtrl audioCtrl = null;
            try
            {
                audioCtrl = go.AddComponent<AudioCtrl>();
                audioCtrl.Initiate(audioAsset);
            }
            catch (Exception e)
            {
                UnityEngine.Object.Destroy(go);
                throw new AudioException(AudioException.E_BUILD_FAIL_OF_CTRL, go, e.ToString());
            }
            return audioCtrl;
        }

        /// <summary>
        /// A managed request timing out after 120 seconds; executed only when created without error.
        /// </summary>
        public BuildAudioRequest Build()
        {
            BuildAudioRequest request = AsyncOpManager.Instance.CreateManagedAsyncOp<BuildAudioRequest>(120f);
            if (request.Error == null)
            {
                request.Execute(this);
            }
            return request;
        }

        /// <summary>
        /// Each build gets a fresh AudioAsset, so every built ctrl owns its own references.
        /// </summary>
        public void Build(CbBuildAudio cb, params object[] args)
        {
            AudioBuildHandle handle = new AudioBuildHandle(cb, args);

            string root = ToAudioRoot(AudioType);
            if (root == null)
            {
                handle.Callback(null, new AudioException(AudioException.E_UNKNOWN_AUDIOTYPE, AudioType));
                return;
            }
            if (_clipsToBuild.Count == 0)
            {
                handle.Callback(null, new AudioException(AudioException.E_ZERO_CLIP_TO_BUILD));
                return;
            }

            handle.AudioAsset = new AudioAsset(AudioType);
            for (int i = 0; i < _clipsToBuild.Count; ++i)
            {
                handle.AudioAsset.AddClipToLoad(_clipsToBuild[i], new AssetUri(root, _clipsToBuild[i], typeof(AudioClip)));
            }

            foreach (KeyValuePair<string, AssetUri> kv in handle.AudioAsset.IterateClipsToLoad())
            {
                AssetsManager.Instance.GetObject(kv.Value, CbLoadClip, handle, kv.Key);
            }
        }

        private static string ToAudioRoot(AudioType audioType)
        {
            switch (audioType)
            {
            case AudioType.Bgm:   return AudioPathDefine.BgmRoot;
            case AudioType.Sfx:   return AudioPathDefine.SfxRoot;
            case AudioType.Voice: return AudioPathDefine.VoiceRoot;
            default:              return null;
            }
        }

        /// <summary>
        /// args are the handle and the clip name. The first failure interrupts the build and
        /// releases the clips loaded so far; the ctrl is built once every clip has arrived.
        /// </summary>
        private void CbLoadClip(AssetData assetData, AssetException assetException, params object[] args)
        {
            AudioBuildHandle handle = (AudioBuildHandle)args[0];
            string clipName = (string)args[1];

            if (handle.Interrupted)
            {
                return;
            }

            if (assetData == null)
            {
                handle.Interrupted = true;
                handle.AudioAsset.Unload();
                string msg = assetException != null ? assetException.Message : clipName;
                handle.Callback(null, new AudioException(AudioException.E_INTERNAL_ASSET_ERROR, msg));
                return;
            }

            handle.AudioAsset.SetClipLoaded(clipName, assetData);
            if (!handle.AudioAsset.IsLoaded())
            {
                return;
            }

            AudioCtrl audioCtrl = null;
            AudioException audioException = null;
            try
            {
                audioCtrl = BuildFromAudioAsset(handle.AudioAsset);
            }
            catch (AudioException e)
            {
                audioException = e;
            }
            catch (Exception e)
            {
                audioException = new AudioException(AudioException.E_INTERNAL_UNHANDLED_ERROR, e.ToString());
            }
            finally
            {
                if (audioException != null)
                {
                    handle.AudioAsset.Unload();
                }
            }

            handle.Callback(audioCtrl, audioException);
        }

        private sealed class AudioBuildHandle
        {
            private readonly Guid _loadedSceneUid;
            private readonly string _loadedSceneName;
            private readonly CbBuildAudio _cb;
            private readonly object[] _cbArgs;

            public AudioBuildHandle(CbBuildAudio cb, object[] cbArgs)
            {
                _loadedSceneUid = GameRuntime.LoadedSceneUid;
                _loadedSceneName = GameRuntime.LoadedSceneName;
                _cb = cb;
                _cbArgs = cbArgs;
            }

            public AudioAsset AudioAsset { get; set; }

            public bool Interrupted { get; set; }

            /// <summary>
            /// If the scene changed since the build began, the ctrl is destroyed and the user is
            /// not called.
            /// </summary>
            public void Callback(AudioCtrl audioCtrl, AudioException audioException)
            {
                if (_loadedSceneUid != GameRuntime.LoadedSceneUid)
                {
                    if (audioCtrl != null)
                    {
                        audioCtrl.Destroy();
                    }
                    TitanUtil.Log.Warn("Ignore user callback since the scene has been changed from '{0}' to '{1}'", _loadedSceneName, GameRuntime.LoadedSceneName);
                    return;
                }

                if (_cb == null)
                {
                    return;
                }

                try
                {
                    _cb(audioCtrl, audioException, _cbArgs);
                }
                catch (Exception e)
                {
                    if (audioCtrl != null)
                    {
                        audioCtrl.Destroy();
                    }
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "Failed to invoke user callback: {0}", e.ToString());
                }
            }
        }
    }
}
