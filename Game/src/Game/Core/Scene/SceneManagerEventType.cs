namespace Game.Core.Scene
{
    /// <summary>
    /// Scene manager event ids. The value 17 is independent of SceneGlobalEventType.
    /// </summary>
    public static class SceneManagerEventType
    {
        /// <summary>
        /// 場景切換完成，可能是換場景，也可能是切換 sub scene
        /// </summary>
        public const int ON_SCENE_SWITCHED = 17;
    }
}
