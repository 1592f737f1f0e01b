using System;

namespace Game.Scene
{
    /// <summary>
    /// Editor naming of serialized fields: AutoNaming marks a field whose object in the scene is
    /// named after the field by the Rename rule. It changes nothing at run time.
    /// </summary>
    public static class TitanSerializer
    {
        public enum Rename
        {
            UPPER_UNDERLINE_FIELD,
        }

        [AttributeUsage(AttributeTargets.Field)]
        public sealed class AutoNamingAttribute : Attribute
        {
            public AutoNamingAttribute(Rename rename)
            {
                RenameRule = rename;
            }

            public Rename RenameRule { get; private set; }
        }
    }
}
