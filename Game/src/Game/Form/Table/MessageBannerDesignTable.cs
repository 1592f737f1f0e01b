/*
 * Sets the inherited fileName to message_banner for a table of MessageBannerDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class MessageBannerDesignTable : DesignTable<MessageBannerDesignData>
	{
		public MessageBannerDesignTable()
		{
			fileName = @"message_banner";
		}
	}
}
