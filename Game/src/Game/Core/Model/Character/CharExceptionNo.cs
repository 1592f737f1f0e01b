/*
 * Integer error codes for characters, grouped by numeric range.
 */
namespace Game.Core.Model.Character
{
    public static class CharExceptionNo
    {

        /// <summary>
        /// Lookup failures use 1 and 2.
        /// </summary>
        public const int HP_NOT_FOUND               =   1;
        public const int MATERIAL_NOT_FOUND         =   2;
        
        
        /// <summary>
        /// Loading codes run from 16 to 19: parts first, then animation clips.
        /// </summary>
        public const int NO_PART_TO_LOAD			=   16;
        public const int NO_PART_LOADED				=   17;
        
        public const int NO_ANIM_CLIP_TO_LOAD		=   18;
        public const int NO_ANIM_CLIP_LOADED		=   19;
        
        /// <summary>
        /// Type and setup problems use 32 to 36.
        /// </summary>
        public const int UNKNOWN_CHAR_TYPE			=   32;
        public const int UNKNOWN_ASSET_TYPE			=   33;
        public const int ZERO_PART_TO_BUILD			=   34;
        
        public const int ESSENTIAL_PART_MISSING     =   35;
        public const int CONFIG_NOT_ATTACHED		=   36;
        
        
        /// <summary>
        /// Controller and builder failures run from 37 to 42, in the same order as the shared
        /// layout used by the other families.
        /// </summary>
        public const int CTRL_INITIATE_FAILED		=   37;		
        public const int BUILDER_ASYNC_OP_TIMEOUT  	=   38;
        public const int BUILDER_ASYNC_OP_ERROR  	=   39;
        
        public const int INTERNAL_ASSET_ERROR		=   40;
        public const int INTERNAL_BUILDING_ERROR	=   41;
        public const int INTERNAL_UNHANDLED_ERROR   =   42;		


        /// <summary>
		/// 角色部件属性未找到。
		/// </summary>
		public const int PART_CONFIG_NOT_FOUND	        =   48;

		/// <summary>
		/// 主材质属性未找到。
		/// </summary>
		public const int PART_MAIN_MATERIAL_NOT_FOUND	=   49;

    }
}
