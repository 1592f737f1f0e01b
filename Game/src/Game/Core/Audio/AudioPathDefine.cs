/*
 * Holds the music, sound effect and voice root folders, each FilePath.AudioPath plus one
 * subfolder, computed once when the class initializes.
 */
using UnityEngine;
using Game.Core.Common;

namespace Game.Core.Audio {
    /// <summary>
    /// Audio path define.
    /// </summary>
    public static class AudioPathDefine {
        public static readonly string BgmRoot = FilePath.AudioPath + "/bgm";
        public static readonly string SfxRoot = FilePath.AudioPath + "/sound";
        public static readonly string VoiceRoot = FilePath.AudioPath + "/voice";
    }
}
