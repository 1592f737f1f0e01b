/*
 * Event type for the scene system that carries an optional object payload, which can only be set
 * through its constructor.
 */
namespace Game.Core.Scene
{
	using Game.Core.Event;

	/// <summary>
	/// 场景系统事件。
	/// 标记为 Sealed。因为全局订阅性能原因，优先采用嵌入方式而非派生。
	/// </summary>
	public sealed class SceneManagerEvent : EventBase
	{
		private object _value;
		
		public SceneManagerEvent() { }

		public SceneManagerEvent(object value) 
		{
			_value = value;
		}

		public object Value
		{
			get { return _value; }
		}
	}
}
