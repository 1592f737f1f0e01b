/*
 * Sets the inherited fileName to ips for IpsDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class IpsDesignTable : DesignTable<IpsDesignData>
	{
		public IpsDesignTable()
		{
			fileName = @"ips";
		}
	}
}
