/*
 * Integer error codes for file loading and building.
 */
namespace Game.Core.Build
{
    public static class BuildExceptionNo
    {

        /// <summary>
        /// The codes jump from 2 to 17.
        /// </summary>
        public const int NO_FILE_TO_LOAD			= 1;
        public const int NO_FILE_LOADED				= 2;
        public const int ZERO_FILE_TO_BUILD			= 17;
        
        /// <summary>
        /// The codes from 18 on match the audio codes value for value.
        /// </summary>
        public const int CTRL_INITIATE_FAILED		= 18;		
        public const int BUILDER_ASYNC_OP_TIMEOUT  	= 19;
        public const int BUILDER_ASYNC_OP_ERROR  	= 20;
        
        public const int INTERNAL_ASSET_ERROR		= 21;
        public const int INTERNAL_UNHANDLED_ERROR   = 22;

    }
}
