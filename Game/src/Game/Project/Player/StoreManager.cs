/*
 * Keeps the gold and bonus store entries in two dictionaries keyed by StoreData.id.
 * SetCurrentStoreList points _storeDataList at one of them, and every add, update, get, remove,
 * list or clear then acts on that one. The store reset time and refresh counters are plain values
 * set from outside. An EventDispatcher carries StoreEvent notifications.
 */
using System;
using System.Collections.Generic;
using Game.Core.Event;
using TitanUtil;

namespace Game.Project.Player
{
    public class StoreManager
    {
        /// <summary>
        /// Stays null until SetCurrentStoreList picks GOLD or BONUS. Any method using it before
        /// then throws NullReferenceException.
        /// </summary>
        private Dictionary<string, StoreData> _storeDataList;
        private Dictionary<string, StoreData> _goldStoreList = new Dictionary<string, StoreData>();
        private Dictionary<string, StoreData> _bonusStoreList = new Dictionary<string, StoreData>();
        private int _storeResetTime;
        private int _storeRefreshCount;
        private int _refreshCountResetTime;

        public StoreManager()
        {
            this.Event = new EventDispatcher<StoreEvent>();
        }

        public int StoreResetTime { get { return _storeResetTime; } set { _storeResetTime = value; } }
        public int StoreRefreshCount { get { return _storeRefreshCount; } set { _storeRefreshCount = value; } }
        public int RefreshCountResetTime { get { return _refreshCountResetTime; } set { _refreshCountResetTime = value; } }

        public EventDispatcher<StoreEvent> Event { get; private set; }

        /// <summary>
        /// Returns a new list, so callers may reorder it freely. Entries are sorted by ascending
        /// sort value. List.Sort is not stable, so entries with equal sort values may come back in
        /// any order.
        /// </summary>
        public List<StoreData> GetStoreList()
        {
            List<StoreData> storeList = new List<StoreData>();

            foreach (KeyValuePair<string, StoreData> storeData in _storeDataList)
            {
                storeList.Add(storeData.Value);
            }
            storeList.Sort((x, y) => x.sort.CompareTo(y.sort));
            return storeList;
        }

        /// <summary>
        /// A null entry is ignored. An id that already exists replaces the stored entry rather than
        /// throwing on the duplicate key, as Dictionary.Add would.
        /// </summary>
        public void AddStoreData(StoreData storeData)
        {
            if (storeData == null)
                return;
            var data = GetStoreData(storeData.id);
            if (data != null)
            {
                UpdateStoreData(storeData.id, storeData);
                return;
            }

            _storeDataList.Add(storeData.id, storeData);
        }

        public void UpdateStoreData(string ID, StoreData storeData)
        {
            if (storeData == null)
                return;

            // The indexer adds the id if it is absent, so an update can also insert a new entry.
            _storeDataList[ID] = storeData;
        }

        public StoreData GetStoreData(string ID)
        {
            if (_storeDataList.ContainsKey(ID) == false)
            {
                return null;
            }

            return _storeDataList[ID];
        }

        public bool RemoveStoreData(string ID)
        {
            if (_storeDataList.ContainsKey(ID) == false)
            {
                return false;
            }

            _storeDataList.Remove(ID);
            return true;
        }

        /// <summary>
        /// NONE and any unknown value only log a warning and leave the previous selection, possibly
        /// still null, in place.
        /// </summary>
        public void SetCurrentStoreList(StoreType storeType)
        {
            switch (storeType)
            {
                case StoreType.GOLD:
                    _storeDataList = _goldStoreList;
                    break;
                case StoreType.BONUS:
                    _storeDataList = _bonusStoreList;
                    break;
                default:
                    Log.Warn("no this type");
                    break;
            }
        }

        /// <summary>
        /// Clears only the currently selected store. The other dictionary keeps its entries.
        /// </summary>
        public void ClearAllStoreData()
        {
            _storeDataList.Clear();
        }

        /// <summary>
        /// Always checks the bonus store, whatever store is currently selected. It returns true as
        /// soon as one entry has a discount below 100, e.g. 80, and false for an empty store.
        /// </summary>
        public bool CheckStoreDiscount()
        {
            foreach(var data in _bonusStoreList.Values)
            {
                if (data.discount < 100)
                    return true;
            }

            return false;
        }

    }
}
