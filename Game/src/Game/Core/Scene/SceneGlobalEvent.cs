/*
 * Defines a sealed event that carries one optional payload object and exposes named integer
 * aliases for scene event type codes.
 */
namespace Game.Core.Scene
{
    using Game.Core.Event;

    /// <summary>
    /// 全局场景事件。
    /// 标记为 Sealed。因为全局订阅性能原因，优先采用嵌入方式而非派生。
    /// </summary>
    public sealed class SceneGlobalEvent : EventBase
    {
        /// <summary>
        /// These constants copy values from SceneGlobalEventType, so they compare equal to those
        /// codes wherever either name is used.
        /// </summary>
        public const int CloseOtherSystemPanel = SceneGlobalEventType.CLOSE_ALL_SYSTEM_PANEL_EXCEPT_SPRCIFIC_PANEL;
        public const int CloseOtherSubScene = SceneGlobalEventType.CLOSE_ALL_SUB_SCENE_EXCEPT_SPRCIFIC_SUB_SCENE;
        public const int CheckObjectCompleted = SceneGlobalEventType.CHECK_GAMEOBJECT_WHEN_START;
        public const int BeReady = SceneGlobalEventType.ON_PRELOGIN_DO;
        public const int SubSceneDone = SceneGlobalEventType.ON_SUB_SCENE_IS_DONE;

        /// <summary>
        /// Only the constructor sets this, so it stays null after the parameterless constructor.
        /// </summary>
        private object _value;

        public SceneGlobalEvent() { }

        public SceneGlobalEvent(object value)
        {
            _value = value;
        }

        public object Value
        {
            get { return _value; }
        }
    }
}
