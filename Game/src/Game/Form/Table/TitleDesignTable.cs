/*
 * Binds TitleDesignData rows to design file title; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class TitleDesignTable : Core.Form.Table.DesignTable<TitleDesignData>
    {
		public TitleDesignTable()
        {
			this.fileName = "title";
		}
	}
}
