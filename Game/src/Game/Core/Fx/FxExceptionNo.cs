/*
 * Integer error codes for effects, numbered 1 to 5.
 */
namespace Game.Core.Fx
{
    public static class FxExceptionNo
    {
        /// <summary>
        /// This family starts at 1, so its codes overlap those of other families.
        /// </summary>
        public const int CTRL_INITIATE_FAILED		= 1;		
        public const int BUILDER_ASYNC_OP_TIMEOUT  	= 2;
        public const int BUILDER_ASYNC_OP_ERROR  	= 3;
        
        public const int INTERNAL_ASSET_ERROR		= 4;
        public const int INTERNAL_UNHANDLED_ERROR   = 5;
    }
}
