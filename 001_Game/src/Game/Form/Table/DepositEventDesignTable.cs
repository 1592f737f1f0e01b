using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	/// <summary>
	/// Loads rows from the file named "deposit_event"; keep the name matched.
	/// </summary>
	public class DepositEventDesignTable : DesignTable<DepositEventDesignData>
	{
		public DepositEventDesignTable()
		{
			fileName = @"deposit_event";
		}
	}
}
