/*
 * Defines the build error numbers and maps each one, with its arguments, to a message through a
 * ToMessage override. BuildRequest and BuilderBase create it for timeouts, async errors, asset
 * load failures and failed ctrl construction.
 */
using Game.Core.Common;

namespace Game.Core.Build {
    /// <summary>
    /// Build exception.
    /// </summary>
    public sealed class BuildException : ExceptionBase {

        #region ErrorNo

        /// <summary>
        /// Numbers 17 to 22 reuse the values and texts of the AudioException codes with the same
        /// names; 1 and 2 refer to files instead of clips.
        /// </summary>
        public const int E_NO_FILE_TO_LOAD = 1;
        public const int E_NO_FILE_LOADED = 2;
        public const int E_ZERO_CLIP_TO_BUILD = 17;
        public const int E_BUILD_FAIL_OF_CTRL = 18;
        public const int E_BUILDER_ASYNC_TIMEOUT = 19;
        public const int E_BUILDER_ASYNC_ERROR = 20;
        public const int E_INTERNAL_ASSET_ERROR = 21;
        public const int E_INTERNAL_UNHANDLED_ERROR = 22;

        #endregion // ErrorNo
        
        #region Construct

        public BuildException(int no, params object[] args) : base(no, args) {}
        
        #endregion // Construct
        
        #region Override

        /// <summary>
        /// For example, E_INTERNAL_ASSET_ERROR with the message "x" yields "Internal asset error:
        /// x"; any code whose format reads args[0] needs at least one argument.
        /// </summary>
        protected override string ToMessage(int no, params object[] args) {
            switch (no) {
            case E_NO_FILE_TO_LOAD:         return string.Format("No '{0}' file to load", args[0]);
            case E_NO_FILE_LOADED:          return string.Format("No '{0}' file loaded", args[0]);
            case E_ZERO_CLIP_TO_BUILD:      return string.Format("Zero clip to build");
            case E_BUILD_FAIL_OF_CTRL:      return string.Format("Failed to initiate ctrl of '{0}': '{1}'", args[0], args[1]);
            case E_BUILDER_ASYNC_TIMEOUT:   return string.Format("Builder async operation timeout");
            case E_BUILDER_ASYNC_ERROR:     return string.Format("Builder async operation error: {0}", args[0]);
            case E_INTERNAL_ASSET_ERROR:    return string.Format("Internal asset error: {0}", args[0]);
            case E_INTERNAL_UNHANDLED_ERROR: return string.Format("Internal unhandled error: {0}", args[0]);
            }
            
            // Unlisted numbers produce an empty message.
            return string.Empty;
        }
        
        #endregion // Override
    }
}
