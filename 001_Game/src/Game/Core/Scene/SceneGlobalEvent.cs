namespace Game.Core.Scene
{
    using Game.Core.Event;

    /// <summary>
    /// 全局场景事件。
    /// 标记为 Sealed。因为全局订阅性能原因，优先采用嵌入方式而非派生。
    /// </summary>
    public sealed class SceneGlobalEvent : EventBase
    {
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
