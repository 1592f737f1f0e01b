/*
 * Binds PrepaidPromotionDesignData rows to design file prepaid_promotion; adds no other behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class PrepaidPromotionDesignTable : Core.Form.Table.DesignTable<PrepaidPromotionDesignData>
    {
		public PrepaidPromotionDesignTable()
        {
			this.fileName = "prepaid_promotion";
		}
	}
}
