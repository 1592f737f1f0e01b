/*
 * Describes one daily reward box: which item, how many, and a VIP bonus, with item details read
 * lazily from ItemDesignTable. One constructor sets Awards and the other sets getAll, and each
 * leaves the other at its default. So isAwards is false after the getAll form, and getAll is false
 * after the Awards form.
 */
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;
using TitanUtil;

namespace Game.Project.Data{
public class DailyRewardData {

	private ItemDesignData _itemDesignData;

	public DailyRewardData(int boxId, int itemId, int itemAmount, int vipBonus, int awards) {
		BoxId = boxId;
		ItemId = itemId;
		Amount = itemAmount;
		VipBonus = vipBonus;
		Awards = awards;
	}

    public DailyRewardData(int boxId, int itemId, int itemAmount, int vipBonus, bool getAll)
    {
        BoxId = boxId;
        ItemId = itemId;
        Amount = itemAmount;
        VipBonus = vipBonus;
        this.getAll = getAll;
    }

	public int BoxId { get; private set; }

	public int ItemId { get; private set; }

	public int Amount { get; private set; }

	public int VipBonus { get; private set; }

	public int Awards { get; private set; }

    public bool getAll { get; private set; }

    /// <summary>
    /// Any nonzero Awards, including negative values, counts as true.
    /// </summary>
    public bool isAwards {
        get {
            if (Awards == 0)
            {
                return false;
            }

            return true;
        }
    }

	public int Type {
		get {
			return ItemDesignData.item_type;
		}
	}

	public string Icon {
		get {
			return ItemDesignData.item_icon;
		}
	}

	public string Explain {
		get {
			return ItemDesignData.item_explain;
		}
	}

	public string Name {
		get {
			return ItemDesignData.item_name;
		}
	}

	public int CaseNo {
		get {
			return ItemDesignData.case_no;
		}
	}

	/// <summary>
	/// Looked up by ItemId on first use. A missing row is logged and left null, so each later read
	/// repeats the lookup and logs again.
	/// </summary>
	private ItemDesignData ItemDesignData {
		get {
			if (_itemDesignData == null) {
				var dt = SingletonBase<DesignTableManager>.Instance.GetDesignTable<ItemDesignTable>().GetDesignData(ItemId);
				if (dt == null) {
					Log.Error(string.Format("cannot find item design data, id:{0}", ItemId));
				}
				_itemDesignData = dt;
			}
			return _itemDesignData;
		}
	}

}
}
