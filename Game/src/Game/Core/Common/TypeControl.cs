namespace Game.Core.Common
{
    /// <summary>
    /// Asset types named by the loaders; a prefab loads as the template GameObject.
    /// </summary>
    public static class TypeControl
    {
        public static readonly System.Type Prefab = typeof(UnityEngine.GameObject);
    }
}
