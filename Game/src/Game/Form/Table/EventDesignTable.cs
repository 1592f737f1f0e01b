/*
 * Sets the inherited fileName to event for EventDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class EventDesignTable : DesignTable<EventDesignData>
	{
		public EventDesignTable()
		{
			fileName = @"event";
		}
	}
}
