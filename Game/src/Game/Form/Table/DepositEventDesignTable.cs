using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	/// <summary>
	/// Loads rows from the file named "deposit_event"; keep the name matched.
	/// </summary>
	public class DepositEventDesignTable : DesignTable<DepositEventDesignData>
	{
		/// <summary>
		/// Row ids the deposit panel reads: the row naming the deposit event in force.
		/// </summary>
		public enum type
		{
			EVENT_ID = 1,
		}

		public DepositEventDesignTable()
		{
			fileName = @"deposit_event";
		}
	}
}
