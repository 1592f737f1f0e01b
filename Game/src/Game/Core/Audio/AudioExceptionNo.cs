/*
 * Integer error codes for audio loading and building.
 */
namespace Game.Core.Audio
{
    public static class AudioExceptionNo
    {

        /// <summary>
        /// The clip codes are 1 and 2.
        /// </summary>
        public const int NO_CLIP_TO_LOAD			= 1;
        public const int NO_CLIP_LOADED				= 2;
        
        /// <summary>
        /// The codes jump to 16 here.
        /// </summary>
        public const int UNKNOWN_AUDIO_TYPE			= 16;
        public const int ZERO_CLIP_TO_BUILD			= 17;

        /// <summary>
        /// The codes 18 to 22 follow the same layout as the build codes.
        /// </summary>
        public const int CTRL_INITIATE_FAILED		= 18;		
        public const int BUILDER_ASYNC_OP_TIMEOUT  	= 19;
        public const int BUILDER_ASYNC_OP_ERROR  	= 20;
        
        public const int INTERNAL_ASSET_ERROR		= 21;
        public const int INTERNAL_UNHANDLED_ERROR   = 22;

    }
}
