/*
 * String constants for the file extensions of the asset kinds the loader works with.
 */
namespace Game.Core.Asset
{
    public static class FileExtension
    {
        /// <summary>
        /// The abd constant maps to ".unity3d", not to ".abd".
        /// </summary>
        public const string abd = ".unity3d";
        public const string abi = ".abi";
        public const string anim = ".anim";
        /// <summary>
        /// This is the only upper-case extension here, so a case-sensitive match finds only ".FBX".
        /// </summary>
        public const string fbx = ".FBX";
        public const string prefab = ".prefab";
        public const string asset = ".asset";
        public const string png = ".png";
        public const string json = ".json";
        public const string mat = ".mat";

        /// <summary>
        /// Both audio formats are listed.
        /// </summary>
        public const string ogg = ".ogg";
        public const string wav = ".wav";

        public const string txt = ".txt";

        public const string controller = ".controller";

    }


}
