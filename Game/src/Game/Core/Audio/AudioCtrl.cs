using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Asset;
using Game.Core.Util;

/******************************************************************************************
 * INFORMATION
 *
 * AudioCtrl is a control of AudioSource for playing background music and sound effect.
 * Normally there will be two type of audio instances, one plays background music of the
 * specified scene, the other plays sound effect of the specified event.
 * 
 * In addition, when the scene changes or closes, the Unity will destroy all of the
 * GameObjects except the DontDestroyOnLoad (the recommended usage) one.
 *
 * So normally we need a Ctrl inherited from CtrlBase as an actuator for GameObject, also with
 * an AudioBuilder for building AudioCtrl with the AudioAsset.
 * The Controller is also responsible for using our underlying utils and managers, like
 * assets manager, resource manager, etc.
 *
 *******************************************************************************************/
namespace Game.Core.Audio {
    /// <summary>
    /// AudioSource control.
    /// </summary>
    public sealed class AudioCtrl : CtrlBase, IHardpointAttachable {
        // private variables
        private static string _ctrlName = typeof(AudioCtrl).Name;   // the name of this class
        /// <summary>
        /// Created on first use by CheckListenerSingleton and kept across scene loads, so every
        /// AudioCtrl shares one listener.
        /// </summary>
        private static GameObject _audioListener;               // the audio listener by unity

        /// <summary>
        /// Set from the first initiate argument; it is unloaded when the ctrl is destroyed, so each
        /// ctrl owns its own asset.
        /// </summary>
        private AudioAsset _audioAsset;                          // associated audio asset
        private AudioSource _audioSource;                       // associated auido source (inside CtrlBase gameobject)

        // define the volume of three different audio types
        private static float _bgmVolume = 1.0f;
        /// <summary>
        /// The per-type volumes are static and shared by every AudioCtrl; instances pick up changes
        /// through VolumeChangedEvent.
        /// </summary>
        private static float _sfxVolume = 1.0f;
        private static float _voiceVolume = 1.0f;
        /// <summary>
        /// Only set while a Bgm playlist is being consumed; starting a Bgm playlist on another ctrl
        /// stops this one, so one playlist Bgm plays at a time.
        /// </summary>
        private static AudioCtrl _curBgmCtrl;                   // current bgm controller playing the bgm
        
        // members
        private bool _loop;                                     // does the audio loop?
        /// <summary>
        /// Non-null exactly while a playlist is being consumed; IsPlayingFromPlaylist depends on
        /// it.
        /// </summary>
        private List<string> _playlist;                         // playlist

        /// <summary>
        /// Return the audio type.
        /// </summary>
        public AudioType AudioType {
            get {
                return _audioAsset.AudioType;
            }
        }

        /// <summary>
        /// Get the global audio listener.
        /// </summary>
        /// <returns>The listener.</returns>
        public static GameObject GetListener() {
            CheckListenerSingleton();
            return _audioListener;
        }

        /// <summary>
        /// Check whether clip has been loaded.
        /// </summary>
        /// <returns>The clip.</returns>
        public bool HasClip(string clipName) {
            return _audioAsset.HasClipLoaded(clipName);
        }

        /// <summary>
        /// Get the clip length.
        /// </summary>
        /// <returns>The clip length.</returns>
        public float GetClipLength(string clipName) {
            // Throws if the clip is not loaded; call HasClip first when unsure.
            AssetData assetData = _audioAsset.GetClipLoaded(clipName);
            AudioClip clip = assetData.Asset as AudioClip;
            return clip.length; // clip length in second
        }

        // Initiate the members
        protected override void OnCtrlInitiate(params object[] args) {
            // The listener must exist before any source plays, so it is created here if it is
            // missing.
            CheckListenerSingleton();

            _audioAsset = (AudioAsset)args[0];
            _audioSource = gameObject.AddComponent<AudioSource>();
            // Playback starts only through Play calls, never when the component wakes.
            _audioSource.playOnAwake = false;

            // Must run after the AudioSource is added, because NormalizeVolume writes to its
            // volume.
            OnVolumeInitiate();
        }

        // Destroy the members
        protected override void OnCtrlDestroy() {
            // Release the shared Bgm slot so a destroyed ctrl is not stopped later.
            if (_curBgmCtrl == this) {
                _curBgmCtrl = null;
            }

            // Unsubscribe before the source is dropped, or a later volume change would reach a
            // destroyed ctrl.
            OnVolumeDestroy();

            _audioAsset.Unload();
            _audioAsset = null;

            _audioSource = null;
        }

        // Clone the asset.
        // Note that it'll clone the raw asset, not the AudioCtrl
        protected override CtrlBase OnCtrlClone() {
            AudioCtrl audioCtrl = null;
            AudioAsset newAsset = null;
            try {
                // The clone gets its own asset, so each ctrl can unload its asset without touching
                // the other.
                newAsset = _audioAsset.Clone();
                audioCtrl = AudioBuilder.BuildFromAudioAsset(newAsset);
            } catch (Exception e) {
                // If the build fails, the cloned asset has no owner yet and must be released here.
                if (newAsset != null) {
                    newAsset.Unload();
                }
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }

            return audioCtrl;
        }

        // Return the instance id
        protected override string ToCtrlName() {
            return string.Format("{0}({1})", _ctrlName, AudioType);
        }
        
        // Check if the singleton instance of audio listener has been initiated.
        private static void CheckListenerSingleton() {
            // Unity's overloaded null check also treats a destroyed listener object as missing, so
            // a new one is created.
            if (_audioListener == null) {
                _audioListener = new GameObject();
                _audioListener.AddComponent<AudioListener>();
                _audioListener.name = typeof(AudioListener).Name;
                GameObject.DontDestroyOnLoad(_audioListener);
            }
        }

        /// <summary>
        /// Return the associated auido source volume.
        /// </summary>
        public float Volume {
            get {
                return _audioSource.volume;
            }
        }
        
        // static volume property
        #region VolumeProperty

        /// <summary>
        /// Return the main volume of the global AudioListener.
        /// </summary>
        /// <returns>The main volume.</returns>
        public static float GetMainVolume() {
            // Global gain applied on top of every source's per-type volume.
            return AudioListener.volume;
        }
        
        /// <summary>
        /// Get the volume of specified audio type.
        /// </summary>
        /// <returns>The volume.</returns>
        /// <param name="audioType">Audio type.</param>
        public static float GetVolume(AudioType audioType) {
            switch (audioType) {
            case AudioType.Bgm:       return _bgmVolume;
            case AudioType.Sfx:       return _sfxVolume;
            case AudioType.Voice:     return _voiceVolume;
            // Unknown types, including Main, play silently.
            default:                  return 0.0f;
            }
        }
        
        /// <summary>
        /// Set the main volume.
        /// </summary>
        /// <param name="v">V.</param>
        public static void SetMainVolume(float v) {
            AudioListener.volume = Mathf.Clamp(v, 0.0f, 1.0f);
        }
        
        /// <summary>
        /// Set the volume of specified audio type.
        /// </summary>
        /// <returns>The volume.</returns>
        /// <param name="audioType">Audio type.</param>
        /// <param name="volume">V.</param>
        public static void SetVolume(AudioType audioType, float v) {
            // Only the three per-source types fire the change event; any other type is ignored.
            bool notify = true;
            
            switch (audioType) {
            case AudioType.Bgm:       _bgmVolume = Mathf.Clamp(v, 0.0f, 1.0f);       break;
            case AudioType.Sfx:       _sfxVolume = Mathf.Clamp(v, 0.0f, 1.0f);       break;
            case AudioType.Voice:     _voiceVolume = Mathf.Clamp(v, 0.0f, 1.0f);     break;
                
            default: {
                    notify = false;
                }
                break;
            }
            
            if (notify && VolumeChangedEvent != null) {
                VolumeChangedEvent();
            }
        }
        #endregion // VolumeProperty

        // volume events
        #region VolumeEvents
        // define event handler type
        private delegate void VolumeEventHandler();
        private static event VolumeEventHandler VolumeChangedEvent;

        /// <summary>
        /// Copies the static volume for this ctrl's type onto its AudioSource.
        /// </summary>
        private void NormalizeVolume() {
            // the catched value may be 1.0, so the audiosource.volume modifying won't change its value
            float curVolume = GetVolume(AudioType);

            // normalize volume defined
            if (_audioSource.volume != curVolume) {
                _audioSource.volume = curVolume;
            }
        }
        
        // on volume changed got event handler
        private void OnVolumeChangedEvent() {
            NormalizeVolume();
        }
        
        // do sometings initiate for the volume members
        private void OnVolumeInitiate() {
            NormalizeVolume();
            // Subscribed after the first normalize, so the ctrl starts at the current volume and
            // follows later changes.
            VolumeChangedEvent += OnVolumeChangedEvent;
        }
        
        // do sometings destroy for the volume members
        private void OnVolumeDestroy() {
            VolumeChangedEvent -= OnVolumeChangedEvent;
        }
        #endregion // VolumeEvents

        #region MemberProperty
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Game.Core.Audio.AudioCtrl"/> loop.
        /// </summary>
        /// <value><c>true</c> if loop; otherwise, <c>false</c>.</value>
        public bool Loop {
            get {
                return _loop;
            }

            set {
                _loop = value;

                // if it's currently not playing from playlist, set looping directly
                if (!IsPlayingFromPlaylist) {
                    // While a playlist runs, each clip is played with loop off and _loop decides
                    // whether the whole list repeats, so the source flag is left alone.
                    _audioSource.loop = value;
                }
            }
        }

        /// <summary>
        /// Determines whether a clip or playlist is playing.
        /// </summary>
        /// <value><c>true</c> if this instance is playing; otherwise, <c>false</c>.</value>
        public bool IsPlaying {
            get {
                // True between playlist clips as well, when the source itself is briefly not
                // playing.
                return _audioSource.isPlaying || IsPlayingFromPlaylist;
            }
        }

        /// <summary>
        /// Determines whether a playlist is playing.
        /// </summary>
        /// <value><c>true</c> if this instance is playing from playlist; otherwise, <c>false</c>.</value>
        public bool IsPlayingFromPlaylist {
            get {
                return _playlist != null;
            }
        }
        #endregion // MemberProperty

        #region PlayMethod

        /// <summary>
        /// Play all clips of asset with no suffle order.
        /// </summary>
        public void Play() {
            // Plays every loaded clip as a playlist, shuffled. Dictionary order is not defined, so
            // the start order is arbitrary anyway.
            List<string> clips = new List<string>();
                
            foreach (KeyValuePair<string, AssetData> kv in _audioAsset.IterateClipsLoaded()) {
                clips.Add(kv.Key);
            }
                
            Play(clips, true);
        }

        /// <summary>
        /// Plays a single clip.
        /// </summary>
        /// <param name="clip">Clip.</param>
        public void Play(string clipName) {
            // Stopping first also ends any running playlist coroutine, so it cannot replace this
            // clip later.
            if (IsPlaying) {
                Stop();
            }
            
            // Checked after Stop, so a missing clip still stops what was playing before.
            if (!HasClip(clipName)) {
                throw new AudioException(AudioException.E_NO_CLIP_LOADED, clipName);
            }
            AssetData clipData = _audioAsset.GetClipLoaded(clipName);
                
            _audioSource.clip = clipData.Asset as AudioClip;
            _audioSource.loop = _loop;
            _audioSource.Play();
        }

        /// <summary>
        /// Plays a playlist clips.
        /// </summary>
        /// <param name="clip">Clip.</param>
        /// <param name="suffle">If set to <c>true</c> suffle.</param>
        public void Play(IList<string> playlist, bool suffle) {
            if (IsPlaying) {
                Stop();
            }
                
            // Every name is checked before anything starts, so one bad entry rejects the whole
            // list.
            for (int i = 0; i < playlist.Count; ++i) {
                string clipName = playlist[i];
                if (!HasClip(clipName)) {
                    throw new AudioException(AudioException.E_NO_CLIP_LOADED, clipName);
                }
            }
            // Copies the list, so later changes by the caller do not affect playback.
            _playlist = new List<string>(playlist);

            // suffle the clips we want to play if necessary
            if (suffle) {
                SufflePlaylist(_playlist);
            }
            
            // An empty list makes the coroutine run Stop right away. With Loop set, the do/while
            // ends once a pass plays no clip.
            StartCoroutine(ConsumePlaylist());
        }
        #endregion // PlayMethod

        #region StopMethod

        /// <summary>
        /// Stop the click playing (or loop).
        /// </summary>
        public void Stop() {
            if (IsPlayingFromPlaylist) {
                // Stops every coroutine on this behaviour, not only ConsumePlaylist.
                StopAllCoroutines();
                _playlist = null;
            }

            if (_audioSource.isPlaying) {
                _audioSource.Stop();
            }
        }
        #endregion // StopMethod

        #region InfoMethod

        /// <summary>
        /// Return the playing clip name.
        /// </summary>
        /// <returns>The playing clip name.</returns>
        public string GetPlayingClipName() {
            if (!IsPlaying) {
                return null;
            }

            AudioClip clip = _audioSource.clip;
            if (clip == null) {
                return null;
            }

            return clip.name;
        }

        /// <summary>
        /// Return the playing clip time.
        /// </summary>
        /// <returns>The playing clip time.</returns>
        public float GetPlayingClipTime() {
            if (!IsPlaying) {
                return 0.0f;
            }
            
            return _audioSource.time;
        }

        /// <summary>
        /// Iterates the playlist.
        /// </summary>
        /// <returns>The clip names.</returns>
        public IEnumerable<string> IteratePlaylist() {
            if (IsPlayingFromPlaylist) {
                for (int i = 0; i < _playlist.Count; ++i) {
                    string clipName = _playlist[i];
                    yield return clipName;
                }
            }
        }
        #endregion

        #region PlaylistMethod
        // suffle the playlist
        private void SufflePlaylist(List<string> playlist) {
            for (int i = 0; i < playlist.Count; ++i) {
                // Fisher-Yates shuffle: j is taken from [i, Count), because the int overload of
                // Range excludes its upper bound. For 3 items, i=0 picks from 0..2 and i=1 from
                // 1..2.
                int j = UnityEngine.Random.Range(i, playlist.Count);
                
                string tmp = playlist[i];
                playlist[i] = playlist[j];
                playlist[j] = tmp;
            }
        }
        
        // play it with consuming playlist
        private IEnumerator ConsumePlaylist() {
            bool played;
            do {
                played = false;
                for (int i = 0; i < _playlist.Count; ++i) {
                    string clipName = _playlist[i];
                    
                    // A clip may be unloaded after Play checked it; the clip is logged and skipped
                    // rather than ending the playlist.
                    if (!HasClip(clipName)) {
                        AudioException e = new AudioException(AudioException.E_NO_CLIP_LOADED, clipName);
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", e.ToString());
                        continue;
                    }
                    
                    AssetData clipData = _audioAsset.GetClipLoaded(clipName);
                    
                    _audioSource.clip = clipData.Asset as AudioClip;
                    // Each clip plays once; looping is handled by the outer do/while.
                    _audioSource.loop = false;
                    _audioSource.Play();
                    played = true;

                    if (AudioType == AudioType.Bgm) {
                        if (_curBgmCtrl != null && _curBgmCtrl != this) {
                            _curBgmCtrl.Stop();
                        }
                        _curBgmCtrl = this;
                    }
                    
                    // Waits the clip length first, then polls every 0.5 s in case playback ran
                    // longer, for example after a pause.
                    yield return new WaitForSeconds(_audioSource.clip.length);
                    while (_audioSource.isPlaying) {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            } while (_loop && played);
            
            // Clears _playlist so IsPlayingFromPlaylist turns false when the list finishes.
            Stop();
        }
        #endregion // PlaylistMethod

        /// <summary>
        /// Attach this controller to the hardpoint specified.
        /// </summary>
        /// <param name="hp">Hp.</param>
        public void AttachToHp(Hardpoint hp) {
            if (hp == null) {
                return;
            }

            // Resets the local pose to the hardpoint origin, then applies its calibration angle.
            transform.parent = hp.Hp;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.Rotate(hp.AngleToCalibrate);
        }
        
        /// <summary>
        /// Detach this controller from the hardpoint specified.
        /// </summary>
        /// <param name="hp">Hp.</param>
        public void DetachFromHp(Hardpoint hp) {
            if (hp == null) {
                return;
            }
            
            if (transform.parent == null) {
                return;
            }
            
            // Detaches only when the parent is this exact hardpoint; any other parent is left as
            // it is.
            if (transform.parent.GetInstanceID() != hp.Hp.GetInstanceID()) {
                return;
            }
            
            transform.parent = null;
        }

        /// <summary>
        /// Detach this controller from any hardpoints.
        /// </summary>
        public void DetachFromAnyHp() {
            if (transform.parent == null) {
                return;
            }
            
            transform.parent = null;
        }
    }
}
