/*
 * Binds VipNoticeDesignData rows to design file vip_notice; adds no behavior.
 */
using Game.Form.Row;

namespace Game.Form.Table
{
	public class VipNoticeDesignTable : Core.Form.Table.DesignTable<VipNoticeDesignData>
    {
		public VipNoticeDesignTable()
        {
			this.fileName = "vip_notice";
		}
	}
}
