/*
 * Sets the inherited fileName to ad_list for AdListDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AdListDesignTable : DesignTable<AdListDesignData>
	{
		public AdListDesignTable()
		{
			fileName = @"ad_list";
		}
	}
}
