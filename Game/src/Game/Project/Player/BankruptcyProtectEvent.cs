using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 破產保護資訊事件
	/// </summary>
	public class BankruptcyProtectEvent : EventBase
	{
		public BankruptcyProtectEvent()
		{
		}

		/// <summary>
		/// Positional arguments for listeners. Their meaning depends on the event code passed to
		/// Dispatch.
		/// </summary>
		public BankruptcyProtectEvent(params object[] list)
		{
			ParamsList = list;
		}
		
		/// <summary>
		/// 參數列
		/// num[0] - funid <br/>
		/// </summary>
		public object[] ParamsList { get; private set; }
	}
}
