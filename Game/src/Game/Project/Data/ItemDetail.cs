/*
 * Pairs an item id and amount with its ItemDesignData row, which is loaded on first use and
 * cached, and derives display and sale information from that row. A Lua script decides usability,
 * while the sale checks read the sell fields of the row.
 */
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Manager;
using Game.Utility;

namespace Game.Project.Data{
public class ItemDetail {
	private ItemDesignData _designData;

	public ItemDetail(uint itemId, uint amount) {
		Id = itemId;
		Amount = amount;
	}

	public bool Saleable () {
		// Both the sell item id and the sell amount must be positive.
		if (DesignData.sell_item_amount > 0 && DesignData.sell_item_id > 0) {
			return true;
		}
		return false;
	}

	public bool Useable() {
		// Calls the Lua script every time with the row's item_type and takes its first return
		// value as a bool.
		object[] aryRet = HLUA.CallMethod("ZENROTOR/player/item/PlayerItem.lua", "PlayerItem", "is_usable", new object[]{DesignData.item_type});
		bool ret = GlobalFunc.AryObjtoT<bool>(aryRet, 0);
		return ret;
	}

	public bool IsStamp() {
		// True only when item_type is 5.
		if (DesignData.item_type == 5) {
			return true;
		}
		return false;
	}

	public uint CaseNo {
		get {
			return (uint)DesignData.case_no;
		}
	}

	public uint Id { get; private set; }

	public uint Amount { get; set; }

	public int Type {
		get {
			return DesignData.item_type;
		}
	}

	public string Icon {
		get {
			return DesignData.item_icon;
		}
	}

	public string Name {
		get {
			return DesignData.item_name;
		}
	}
	
	public string Explain {
		get {
			return DesignData.item_explain;
		}
	}

	public uint SellItemAmount {
		get {
			return (uint)DesignData.sell_item_amount;
		}
	}

	private ItemDesignData DesignData {
		get {
			if (_designData == null) {
				var dt = SingletonBase<DesignTableManager>.Instance.GetDesignTable<ItemDesignTable>().GetDesignData((int)Id);
				if (dt == null) {
					DebugTracer.Error(DebugTracer.KEY_ERROR, string.Format("cannot find item design data, id:{0}", Id));
				}
				_designData = dt;
			}
			return _designData;
		}
	}

	public ItemDetail SellItemDetail {
		get {
			// Convert.ToUInt32 throws OverflowException for negative table values. Only a zero id
			// returns null, so an item with a sell id but a zero amount still yields a detail
			// here, while Saleable reports false.
			var id = System.Convert.ToUInt32(DesignData.sell_item_id);
			var amount = System.Convert.ToUInt32(DesignData.sell_item_amount);
			if(id == 0) {
				return null;
			}
			return ItemManager.CreateItemDetail(id, amount);
		}
	}
}
}
