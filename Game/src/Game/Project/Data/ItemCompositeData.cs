/*
 * Describes one composite item job: its design id, end timestamp, the resulting item and the list
 * of material items. It starts with id 0, an empty material list and no result item.
 */
using System.Collections.Generic;
using Game.Core.Common; using Game.Core.Form; using Game.Form.Row; using Game.Form.Table;
using Game.Core.Util;

namespace Game.Project.Data{
public class ItemCompositeData {
	private ItemCompositeDesignData _designData;

	public ItemCompositeData() {
		ID = 0;
		EndTimeStamp = 0;
		MaterialItemData = new List<ItemDetail>();
	}

	public uint ID { get; set; }

	public int EndTimeStamp { get; set; }

	public ItemDetail ItemData { get; set; }

	public List<ItemDetail> MaterialItemData { get; set; }

	/// <summary>
	/// Cached after the first successful lookup, so ID must be set before the first read. Changing
	/// ID later keeps the earlier row.
	/// </summary>
	public ItemCompositeDesignData DesignData {
		get {
			if (_designData == null) {
				var dt = SingletonBase<DesignTableManager>.Instance.GetDesignTable<ItemCompositeDesignTable>().GetDesignData((int)ID);
				if (dt == null) {
					DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find item composite design data, id:{0}", ID));
				}
				_designData = dt;
			}
			return _designData;
		}
	}

}
}
