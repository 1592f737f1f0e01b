namespace Game.Core.Common
{
    /// <summary>
    /// Marks a serialized field that the inspector shows read-only; it changes nothing at run time.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false)]
    public sealed class NonEditableFieldAttribute : System.Attribute
    {
    }
}
