using Game.Core.Common;

namespace Game.Core.Conf
{
    /// <summary>
    /// A config asset that could not be loaded; args are the config name and the reason.
    /// </summary>
    public sealed class ConfigException : ExceptionBase
    {
        public ConfigException(int no, params object[] args)
            : base(no, args)
        {
        }

        protected override string ToMessage(int no, params object[] args)
        {
            switch (no)
            {
            case ConfigExceptionNo.INTERNAL_ASSET_ERROR:
                return string.Format("Config error: load config '{0}' failed: {1}", args[0], args[1]);
            }
            return string.Empty;
        }
    }
}
