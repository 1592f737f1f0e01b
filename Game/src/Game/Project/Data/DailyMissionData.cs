/*
 * Holds the progress of one daily mission and pairs the server values with the
 * DailyMissionDesignData row looked up by id in the constructor. GroupId, Rarity, Name and
 * Description read that row. The IsFinish properties derive completion and claim state from
 * NowValue, RequireValue and Got.
 */
using Game.Core.Common; using Game.Core.Form; using Game.Form.Row; using Game.Form.Table;
using Game.Project.Manager;

namespace Game.Project.Data{
public class DailyMissionData {
	private DailyMissionDesignData _designData;

	public DailyMissionData(uint id, uint type, uint nowValue, uint requireValue, uint itemId, uint itemAmount, bool got) {
		Id = id;
		Type = type;
		NowValue = nowValue;
		RequireValue = requireValue;
		Item = ItemManager.CreateItemDetail(itemId, itemAmount);
		Got = got;
		_designData = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DailyMissionDesignTable>().GetDesignData((int)id);
	}

	public int GroupId {
		get {
			return _designData.group_id;
		}
	}

	public int Rarity {
		get {
			return _designData.rarity;
		}
	}

	public string Name {
		get {
            return _designData.name;
		}
	}

    public string Description {
        get {
            // RequireValue fills the {0} slot of the design description, so a template for 5 items
            // shows 5.
            return string.Format(_designData.description, RequireValue);
        }
    }

    public uint Id { get; private set; }

    public uint Type { get; private set; }
    /// <summary>
    /// 目前說需要的數量
    /// </summary>
    public uint NowValue { get; set; }
    
    /// <summary>
    /// 需要達成的數量
    /// </summary>
    public uint RequireValue { get; private set; }

    public bool Got { get; private set; }

    public ItemDetail Item { get; private set; }

    /// <summary>
    /// 現在是否完成
    /// </summary>
    public bool IsFinish {
        // Example: 3 of 5 is unfinished, and 5 or more of 5 is finished. A RequireValue of 0
        // always counts as finished.
        get { return NowValue >= RequireValue; }
    }

    public bool IsFinishAndIsGot {
        get {
            if (IsFinish && Got) { return true; }
            return false;
        }
    }

    /// <summary>
    /// True for a finished mission whose reward has not been taken yet.
    /// </summary>
    public bool IsFinishAndNotGot {
        get {
            if (IsFinish && !Got) { return true; }
            return false;
        }
    }
}
}
