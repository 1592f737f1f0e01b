/*
 * Sets the inherited fileName to message_format for a table of MessageFormatDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class MessageFormatDesignTable : DesignTable<MessageFormatDesignData>
	{
		public MessageFormatDesignTable()
		{
			fileName = @"message_format";
		}
	}
}
