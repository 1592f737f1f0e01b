/*
 * Holds the player's event progress keyed by event id, the event design list, a cooldown and a
 * remind count, and resolves data for the deposit-linked staged accumulation event. The deposit
 * event id comes from row 1 of DepositEventDesignTable. From it, the remind flag checks whether
 * the player has that event, and the icon lookup maps the player's stage status to that stage's
 * first item in the EventStageAccumulateDesignData found through the event's sub_type. EventData
 * is the per-event progress record stored in PlayerEventList.
 */
using Game.Core.Event;
using System.Collections.Generic;
using TitanUtil;
using Game.Core.Common;
using Game.Form.Table;
using Game.Form.Row;
using Game.RpcImplement;
using Game.Common;
using Game.Core.Form;
using Game.Project.Manager;
using Game.Project.Data;

namespace Game.Project.Player
{
	/// <summary>
	/// Event info.
	/// </summary>
	public class EventInfo
	{
		private Dictionary<int, EventData> _playerEventList;
		private List<EventDesignData> _eventDataList;
		private EventAdDesignTable _eventAdDesignTable;
		private EventAccumulateDesignTable _accumulateListDesignTable;
		private EventStageAccumulateDesignTable _stageAccumulateListDesignTable;
		private int _cdTime;
		private int _remindCount;

		// 偵測是否為點擊按鈕紅視窗開啟活動
		// Register 和 Sweepstake 開啟時會依照event flag 再次刷新開啟
		private bool _openByButton;

		public EventInfo() {
			_eventDataList = new List<EventDesignData> ();
			Event = new EventDispatcher<EventInfoEvent>();
		}

		public EventDispatcher<EventInfoEvent> Event { get; private set; }

		/// <summary>
		/// Like PlayerEventList, the getter recreates an empty collection if null was set, so
		/// readers never see null.
		/// </summary>
		public List<EventDesignData> EventDataList {
			get {
				if (_eventDataList == null) {
					_eventDataList = new List<EventDesignData> ();
				}
				return _eventDataList;
			}
			set {
				_eventDataList = value;
			}
		}

		public Dictionary<int, EventData> PlayerEventList {
			get
			{
				if (_playerEventList == null)
				{
					_playerEventList = new Dictionary<int, EventData> ();
				}
				return _playerEventList;
			}
			set 
			{
				_playerEventList = value;
			} 
		}

		public int CDTime {
			get {
				return _cdTime;
			}
			set {
				_cdTime = value;
			}
		}

		public int RemindCount {
			get {
				return _remindCount;
			}
			set {
				_remindCount = value;
			}
		}

		// 開啟狀態開啟Register和Sweepstake會顯示訊號紅點
		public bool OpenByButton {
			get {
				return _openByButton;
			}
			set {
				_openByButton = value;
			}
		}

		public bool GetEventLinkRemindFlag()
		{
			// The id falls back to 0 when row 1 is missing, so the flag then reports whether key 0
			// exists.
			int eventID = GetDepositEventID();
			return PlayerEventList.ContainsKey (eventID);
		}

		public string GetEventLinkIconSpriteName()
		{
			int eventID = GetDepositEventID();
			// Goes through the PlayerData singleton and uses the indexer, so it throws
			// KeyNotFoundException when the player has no entry for the deposit event;
			// GetEventLinkRemindFlag tests exactly that key.
			EventData eventData = SingletonBase<PlayerData>.Instance.EventInfo.PlayerEventList [eventID];
			EventStageAccumulateDesignData stageAccumulateDesignData = SingletonBase<PlayerData>.Instance.EventInfo.GetStageAccumulateDesignData (eventID);
			int itemId = 0;
			// Status is zero-based here: 0 gives stage1_item1 and 4 gives stage5_item1; any other
			// value is logged and leaves itemId 0, which is still passed to CreateItemDetail.
			switch (eventData.status)
			{
			case 0:
				itemId = stageAccumulateDesignData.stage1_item1;
				break;
			case 1:
				itemId = stageAccumulateDesignData.stage2_item1;
				break;
			case 2:
				itemId = stageAccumulateDesignData.stage3_item1;
				break;
			case 3:
				itemId = stageAccumulateDesignData.stage4_item1;
				break;
			case 4:
				itemId = stageAccumulateDesignData.stage5_item1;
				break;
			default:
				Log.Debug ("No this stage" + eventData.status);
				break;
			}

			ItemDetail itemDetail = ItemManager.CreateItemDetail ((uint)itemId, 0);
			return itemDetail.Icon;

		}

		private int GetDepositEventID()
		{
			DepositEventDesignTable depositEventDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<DepositEventDesignTable> ();
			int eventID = 0;
			// Always reads the design row with id 1, whatever events the player holds.
			DepositEventDesignData depositEventData = depositEventDesignTable.GetDesignData (1);
			if(depositEventData != null)
			{
				eventID = depositEventData.event_id;
			}
			else
			{
				Log.Debug ("depositEventData is null");
			}
			return eventID;
		}

		public EventStageAccumulateDesignData GetStageAccumulateDesignData(int eventID)
		{
			EventDesignTable eventDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventDesignTable> ();
			EventStageAccumulateDesignTable stageAccumulateDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<EventStageAccumulateDesignTable> ();
			EventDesignData eventDesignData = eventDesignTable.GetDesignData (eventID);
			// The stage row is looked up by the event's sub_type, not by the event id, so several
			// events can share one stage row.
			return stageAccumulateDesignTable.GetDesignData (eventDesignData.sub_type);
		}

		/// <summary>
		/// One-based here: 1 gives stage1_score through 5 giving stage5_score; 0 and anything above
		/// 5 are logged and return 0, whereas the icon lookup treats status 0 as stage 1.
		/// </summary>
		public int GetStageValue(int statue, EventStageAccumulateDesignData stageAccumulateDesignData)
		{
			switch(statue)
			{
			case 1:
				return stageAccumulateDesignData.stage1_score;
			case 2:
				return stageAccumulateDesignData.stage2_score;
			case 3:
				return stageAccumulateDesignData.stage3_score;
			case 4:
				return stageAccumulateDesignData.stage4_score;
			case 5:
				return stageAccumulateDesignData.stage5_score;
			default:
				Log.Debug ("statue is out of range 1 to 5");
				return 0;
			}
		}
	}

	/// <summary>
	/// Per-event progress record with public mutable fields; status is the stage index that
	/// GetEventLinkIconSpriteName reads.
	/// </summary>
	public class EventData
	{
		public int eventId;
		public int value;
		public int status;
		public bool remind;
		public bool finish;

		public EventData(int eventId, int value, int status, bool remind, bool finish)
		{
			this.eventId = eventId;
			this.value = value;
			this.status = status;
			this.remind = remind;
			this.finish = finish;
		}
	}
}
