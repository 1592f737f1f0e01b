/*
 * Error code for configuration loading.
 */
namespace Game.Core.Conf
{
    public static class ConfigExceptionNo
    {
        /// <summary>
        /// This is the only code defined.
        /// </summary>
        public const int INTERNAL_ASSET_ERROR = 1;
    }
}
