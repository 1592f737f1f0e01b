/*
 * Sets the inherited fileName to ab_download_split for a table of AbDownloadSplitDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class AbDownloadSplitDesignTable : DesignTable<AbDownloadSplitDesignData>
	{
		public AbDownloadSplitDesignTable()
		{
			fileName = @"ab_download_split";
		}
	}
}
