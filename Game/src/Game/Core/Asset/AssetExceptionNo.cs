/*
 * Integer error codes for asset loading and downloading, grouped by the kind of operation.
 */
namespace Game.Core.Asset
{
    public static class AssetExceptionNo
    {

        /// <summary>
        /// Load errors run from 1 to 5.
        /// </summary>
        public const int LOAD_OBJECT_TIMEOUT = 1;
        public const int LOAD_OBJECT_ERROR = 2;
        public const int LOAD_OBJECT_NOT_EXIST = 3;
        public const int LOAD_OBJECT_NAME_NOT_MATCH = 4;
        public const int LOAD_OBJECT_NOT_IN_BUNDLE = 5;

        /// <summary>
        /// Download errors run from 6 to 9.
        /// </summary>
        public const int DOWNLOAD_FILE_TIMEOUT = 6;
        public const int DOWNLOAD_FILE_ERROR = 7;
        public const int DOWNLOAD_FILE_FAILURE = 8;
        public const int DOWNLOAD_ABD_TIMEOUT = 9;

        /// <summary>
        /// The codes jump from 9 to 16 here, so values 10 to 15 are unused.
        /// </summary>
        public const int DOWNLOAD_ABD_ERROR = 16;
        public const int DOWNLOAD_HOLDER_TIMEOUT = 17;
        public const int DOWNLOAD_HOLDER_ERROR = 18;
        public const int DOWNLOAD_HOLDER_ERROR_WITH_ERROR = 19;
        /// <summary>
        /// This code is about an empty input rather than a failed download.
        /// </summary>
        public const int LOAD_OBJECT_FILE_OR_ADDRESS_EMPTY = 20;
        
        /// <summary>
        /// Its value, 19, is also used by DOWNLOAD_HOLDER_ERROR_WITH_ERROR.
        /// </summary>
        public const int DOWNLOAD_LUA_FILE_ERROR = 19;



    }
}
