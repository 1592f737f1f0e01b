/*
 * Sets the inherited fileName to client_notice for a table of ClientNoticeDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class ClientNoticeDesignTable : DesignTable<ClientNoticeDesignData>
	{
		public ClientNoticeDesignTable()
		{
			fileName = @"client_notice";
		}
	}
}
