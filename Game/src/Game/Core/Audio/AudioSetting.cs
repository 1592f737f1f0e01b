using System;
using UnityEngine;
using Game.Core.Common;

namespace Game.Core.Audio {
    /// <summary>
    /// Set up Audio control by asking ClientPrefs
    /// </summary>
    public class AudioSetting {

        /// <summary>
        /// Load the volume setting from ClientPrefs.
        /// </summary>
        public static void LoadVolumeSetting() {
            // Applied through AudioCtrl.SetVolume, so every live ctrl is updated through the
            // volume event.
            AudioCtrl.SetVolume(AudioType.Bgm, Mathf.Clamp(ClientPrefs.VolumeBgm, 0.0f, 1.0f));
            AudioCtrl.SetVolume(AudioType.Sfx, Mathf.Clamp(ClientPrefs.VolumeSfx, 0.0f, 1.0f));
            AudioCtrl.SetVolume(AudioType.Voice, Mathf.Clamp(ClientPrefs.VolumeVoice, 0.0f, 1.0f));
            AudioCtrl.SetMainVolume(Mathf.Clamp(ClientPrefs.VolumeMain, 0.0f, 1.0f));
        }

        /// <summary>
        /// Return the main volume of the global AudioListener.
        /// </summary>
        /// <returns>The main volume.</returns>
        public static float GetMainVolume() {
            // Reads the stored preference, not the live listener volume.
            return Mathf.Clamp(ClientPrefs.VolumeMain, 0.0f, 1.0f);
        }

        /// <summary>
        /// Get the volume of specified audio type.
        /// </summary>
        /// <returns>The volume.</returns>
        /// <param name="audioType">Audio type.</param>
        public static float GetVolume(AudioType audioType) {
            switch (audioType) {
            case AudioType.Bgm:       return Mathf.Clamp(ClientPrefs.VolumeBgm, 0.0f, 1.0f);
            case AudioType.Sfx:       return Mathf.Clamp(ClientPrefs.VolumeSfx, 0.0f, 1.0f);
            case AudioType.Voice:     return Mathf.Clamp(ClientPrefs.VolumeVoice, 0.0f, 1.0f);
            // Types without a stored volume report full volume here; AudioCtrl.GetVolume reports 0
            // for them.
            default:                  return 1.0f;
            }
        }
        
        /// <summary>
        /// Set the main volume.
        /// </summary>
        /// <param name="v">V.</param>
        public static void SetMainVolume(float v) {
            // Sets only the main volume to v. It goes to the listener and to the prefs; the
            // other audio types keep their own settings.
            AudioCtrl.SetMainVolume(Mathf.Clamp(v, 0.0f, 1.0f));
            SaveVolumeSetting(AudioType.Main, Mathf.Clamp(v, 0.0f, 1.0f));
        }
        
        /// <summary>
        /// Set the volume of specified audio type.
        /// </summary>
        /// <returns>The volume.</returns>
        /// <param name="audioType">Audio type.</param>
        /// <param name="volume">V.</param>
        public static void SetVolume(AudioType audioType, float v) {
            AudioCtrl.SetVolume(audioType, Mathf.Clamp(v, 0.0f, 1.0f));
            // The clamped value is saved, so the prefs never hold a value outside 0..1.
            SaveVolumeSetting(audioType, Mathf.Clamp(v, 0.0f, 1.0f));
        }
        
        // save the volume setting to ClientPrefs
        private static void SaveVolumeSetting(AudioType audioType, float v) {
            // Types not listed here are not saved.
            switch (audioType) {
            case AudioType.Bgm:         ClientPrefs.VolumeBgm = v;      break;
            case AudioType.Sfx:         ClientPrefs.VolumeSfx = v;      break;
            case AudioType.Voice:       ClientPrefs.VolumeVoice = v;    break;    
            case AudioType.Main:        ClientPrefs.VolumeMain = v;     break;
            }
        }
    }
}
