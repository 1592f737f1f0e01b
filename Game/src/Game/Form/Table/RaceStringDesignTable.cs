/*
 * Binds RaceStringDesignData rows to design file race_string; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class RaceStringDesignTable : Core.Form.Table.DesignTable<RaceStringDesignData>
    {
		public RaceStringDesignTable()
        {
			this.fileName = "race_string";
		}
	}
}
