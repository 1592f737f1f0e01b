/*
 * Integer error codes for panels.
 */
namespace Game.Core.Gui.Panel
{
    public static class PanelExceptionNo
    {
        /// <summary>
        /// This family starts at 34 rather than 1.
        /// </summary>
        public const int CTRL_INITIATE_FAILED      	=   34;
        public const int CTRL_GET_PANEL_BASE_FAILED	=   35;
        public const int INTERNAL_UNHANDLED_ERROR	=   36;
        public const int INTERNAL_ASSET_ERROR		=   37;
        public const int BUILDER_ASYNC_OP_TIMEOUT	=   38;
        /// <summary>
        /// 39 is the highest panel code.
        /// </summary>
        public const int BUILDER_ASYNC_OP_ERROR		=   39;       
    }

}
