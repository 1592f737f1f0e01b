/*
 * Sets the inherited fileName to event_accumulate for a table of EventAccumulateDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class EventAccumulateDesignTable : DesignTable<EventAccumulateDesignData>
	{
		public EventAccumulateDesignTable()
		{
			fileName = @"event_accumulate";
		}
	}
}
