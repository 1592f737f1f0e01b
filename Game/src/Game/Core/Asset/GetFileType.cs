/*
 * Sets which form a loaded file is taken as.
 */
namespace Game.Core.Asset
{
    internal enum GetFileType
    {
        /// <summary>
        /// The default value, 0, is obj.
        /// </summary>
        obj 	= 0,

        texture	= 1,

        text	= 2,

        bytes	= 3
    }
}
