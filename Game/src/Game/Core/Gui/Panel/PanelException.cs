/*
 * Error codes for panel building on top of ExceptionBase; ToMessage builds each code's message
 * from the constructor arguments.
 */
using Game.Core.Common;

namespace Game.Core.Gui.Panel
{
    public class PanelException : ExceptionBase
    {
        /// <summary>
        /// Both codes come from BuildPanelRequest.PanelException, which builds them from the async
        /// operation's internal error.
        /// </summary>
        public const int TIMEOUT                = 38;
        public const int INTERNAL_ASYNC_ERROR   = 39;

        /// <summary>
        /// PanelBuilder.BuildFromLoadedAsset throws INITIATE_FAILED with the panel GameObject and
        /// the inner exception text.
        /// </summary>
        public const int INITIATE_FAILED        = 34;
        public const int GET_BASE_FAILED        = 35;
        public const int INTERNAL_ASSET_ERROR   = 37;
        public const int INTERNAL_UNHANDLED_ERROR   = 36;
		

        public PanelException(int no, params object[] args)
            : base(no, args)
        {
        }

        /// <summary>
        /// Each case reads args by position: INITIATE_FAILED needs two arguments, and every other
        /// code except TIMEOUT needs one. An unknown code gives an empty message.
        /// </summary>
        protected override string ToMessage(int no, params object[] args)
        {
            switch(no)
            {
                case TIMEOUT:
                    return "Builder async operation timeout";

                case INTERNAL_ASYNC_ERROR:
                    return string.Format("Builder async operation error: {0}", args[0]);

                case INITIATE_FAILED:
                    return string.Format("Failed to initiate ctrl of '{0}': '{1}'",
                        args[0], args[1]);

                case GET_BASE_FAILED:
                    return string.Format("Failed to get panel base from ctrl of '{0}'", args[0]);

                case INTERNAL_ASSET_ERROR:
                    return string.Format("Internal asset error: {0}", args[0]);

                case INTERNAL_UNHANDLED_ERROR:
                    return string.Format("Internal unhandled error: {0}", args[0]);
            }

            return string.Empty;
        }
    }
}
