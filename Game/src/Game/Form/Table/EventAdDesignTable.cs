/*
 * Sets the inherited fileName to event_ad for EventAdDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class EventAdDesignTable : DesignTable<EventAdDesignData>
	{
		public EventAdDesignTable()
		{
			fileName = @"event_ad";
		}
	}
}
