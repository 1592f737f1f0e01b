/*
 * Sets the inherited fileName to fb_share for FbShareDesignData rows.
 */
using Game.Core.Form.Table;
using Game.Form.Row;

namespace Game.Form.Table
{
	public class FbShareDesignTable : DesignTable<FbShareDesignData>
	{
		public FbShareDesignTable()
		{
			fileName = @"fb_share";
		}
	}
}
