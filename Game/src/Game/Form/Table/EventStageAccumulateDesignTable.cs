/*
 * Sets the inherited fileName to event_stage_accumulate for a table of
 * EventStageAccumulateDesignData rows, one per row.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class EventStageAccumulateDesignTable : DesignTable<EventStageAccumulateDesignData>
	{
		public EventStageAccumulateDesignTable()
		{
			fileName = @"event_stage_accumulate";
		}
	}
}
