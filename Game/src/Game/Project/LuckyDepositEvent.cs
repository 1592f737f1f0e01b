/*
 * Event for the LuckyDeposit dispatcher, optionally carrying an untyped argument array.
 */
using Game.Core.Event;
using UnityEngine;

namespace Game.Project
{
	public class LuckyDepositEvent:EventBase
	{
		/// <summary>
		/// Leaves ParamsList null.
		/// </summary>
		public LuckyDepositEvent()
		{
			
		}
		public LuckyDepositEvent(params object[] list)
		{
			this.ParamsList = list;
		}
		
		public object[] ParamsList { get; private set; }
	}
}
