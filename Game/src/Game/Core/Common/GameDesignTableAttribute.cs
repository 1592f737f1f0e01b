namespace Game.Core.Common
{
    /// <summary>
    /// Binds a design file name constant to the table class that parses that file.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false)]
    public sealed class GameDesignTableAttribute : System.Attribute
    {
        public GameDesignTableAttribute(System.Type tableType)
        {
            TableType = tableType;
        }

        public System.Type TableType { get; private set; }
    }
}
