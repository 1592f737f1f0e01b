/*
 * Holds role display limits, atlas and sprite name patterns, and enums for role visibility, list
 * type and stamp step.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class RoleDefine
    {
        //美角服装个数
        public const int clothesMax = 8;
        //美角最大位置数
        public const int rolePosMax = 6;

        public const string iconAtlasName = "icon_MM";
        public const string iconSpriteName = "icon_MM_{0}";

        public const string halfReplaceAtlasName = "photo";
        /// <summary>
        /// The fixed replace names hold no slots and are used as given; MM_half_0_0 has the same
        /// shape as halfSpriteName filled with 0 and 0.
        /// </summary>
        public const string halfReplaceName = "MM_half_0_0";
        /// <summary>
        /// Patterns are filled with string.Format, one argument per {n} slot, e.g.
        /// string.Format(halfSpriteName, 3, 2) gives "MM_half_3_2".
        /// </summary>
        public const string halfSpriteName = "MM_half_{0}_{1}";

        public const string fullAtlasName = "MM_full_{0}_{1}";
        public const string fullSpriteName = "MM_full_{0}_{1}_{2}";

        public const string halfInGameReplaceAtlasName = "MM_ingame_1_2_1";
        public const string halfInGameFaceReplaceSpriteName = "MM_half_face_2_1_1";
        public const string halfInGameSideReplaceSpriteName = "MM_half_side_2_1_1";
        public const string halfInGameFaceAtlasName = "mm_face_{0}_{1}";
        public const string halfInGameSideAtlasName = "mm_side_{0}_{1}";
        /// <summary>
        /// Takes four arguments, {0} to {3}; with fewer, string.Format throws FormatException.
        /// </summary>
        public const string halfInGameSpriteName = "{0}_{1}_{2}_{3}";


        //角色公开状态
		public enum PublicState
		{
			//不公开
			Close = 0,

			//公开
			Public = 1,

            //条件开启
            Condition = 2,

            //购买
            Buy = 3,
        }
        
        /// <summary>
        /// 角色类型
        /// </summary>
        public enum RoleType
        {
            ALL = 1,

            NEW = 2,

            HAVE = 3,

            NOT_HAVE = 4,

            HOT = 5,

            EGL = 6,

            HYBRID = 7,

            EA = 8,
        }


        /// <summary>
        /// 角色印章状态
        /// </summary>
        public enum StampStep
        {
            /// <summary>
            /// Steps are zero-based, so stepN has value N − 1, e.g. step8 is 7.
            /// </summary>
            step1 = 0,

            step2 = 1,

            step3 = 2,

            step4 = 3,

            step5 = 4,

            step6 = 5,

            step7 = 6,

            step8 = 7,
        }

    }
}
