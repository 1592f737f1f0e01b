/*
 * Gathers item error codes as int constants written in hex, with no two codes sharing a value.
 */
namespace Game.Core.Model.Item
{
    public static class ItemExceptionNo
    {
        public const int HP_NOT_FOUND =                   0x0001;
        public const int MATERIAL_NOT_FOUND =             0x0002;
        /// <summary>
        /// Values jump from 0x0002 to 0x0010, then run without gaps up to 0x0017.
        /// </summary>
        public const int UNKNOWN_ITEM_TYPE =              0x0010;
        public const int CONFIG_NOT_ATTACHED =            0x0011;
        public const int CTRL_INITIATE_FAILED =           0x0012;
        public const int BUILDER_ASYNC_OP_TIMEOUT =       0x0013;
        public const int BUILDER_ASYNC_OP_ERROR =         0x0014;
        public const int INTERNAL_ASSET_ERROR =           0x0015;
        public const int INTERNAL_BUILDING_ERROR =        0x0016;
        public const int INTERNAL_UNHANDLED_ERROR =       0x0017;
    }
}
