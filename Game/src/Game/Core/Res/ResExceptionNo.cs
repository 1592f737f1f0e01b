/*
 * Numbers six error codes, 0x01 through 0x06. ItemExceptionNo also uses 0x0001 and 0x0002, so a
 * bare number doesn't show which set it came from.
 */
namespace Game.Core.Res
{
    public static class ResExceptionNo
    {
        public const int ASYNC_OP_TIMEOUT =         0x01;
        public const int ASYNC_OP_ERROR =           0x02;
        public const int ASYNC_OP_ABORT =           0x03;
        public const int ASSET_LOAD_ERROR =         0x04;
        public const int RESOURCE_BUILD_ERROR =     0x05;
        public const int RESOURCE_CAST_ERROR =      0x06;
    }
}
