/*
 * Binds RaceDesignData rows to design file race; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RaceDesignTable : Core.Form.Table.DesignTable<RaceDesignData>
    {
		public RaceDesignTable()
        {
			this.fileName = "race";
		}
	}
}
