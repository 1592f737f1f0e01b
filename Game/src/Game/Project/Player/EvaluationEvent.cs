using Game.Core.Event;

namespace Game.Project.Player
{
	/// <summary>
	/// 評分事件類別
	/// </summary>
	public class EvaluationEvent : EventBase
	{
		public EvaluationEvent()
		{
		}

		/// <summary>
		/// Listeners read the positional arguments documented on ParamsList.
		/// </summary>
		public EvaluationEvent(params object[] list)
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
