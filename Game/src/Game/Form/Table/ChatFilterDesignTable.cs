/*
 * Sets the inherited fileName to chat_filter for ChatFilterDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ChatFilterDesignTable : DesignTable<ChatFilterDesignData>
	{
		public ChatFilterDesignTable()
		{
			fileName = @"chat_filter";
		}
	}
}
