/*
 * Holds the player's role state: selected character and outfit, a download reward value, the owned
 * role list, stamp counts per role and a list of newly shown clothes. Each collection is created
 * on first read, so callers get an empty one instead of null unless null is assigned through a
 * setter. The new-clothes list is first loaded from a JSON string in client prefs. RoleListDatas
 * turns one role's server record, keyed by numeric string codes, into ownership, rental time and
 * per-outfit status.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Game.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Core.Common;
using Game.Core.Event;
using Game.Project.Comparer;
using Game.Project.Definition;

namespace Game.Project.Player {
    public class RoleData {
        public RoleData() {
            Event = new EventDispatcher<RoleEvent>();
            _charNo = 0;
            _clothNo = 0;
            _getDownloadReward = 0;
        }

        private int _charNo;
        private int _clothNo;
        private int _getDownloadReward;
        private List<RoleListDatas> _vecRoleLists;
        private Dictionary<int, RoleStampData> _vecRoleStampDic;
        private List<string> _clothesNewList;

        public EventDispatcher<RoleEvent> Event { get; private set; }

        public int CharNo {
            get { return _charNo; }
            set { _charNo = value; }
        }

        public int ClothNo {
            get { return _clothNo; }
            set { _clothNo = value; }
        }

        public int GetDownloadReward {
            get { return _getDownloadReward; }
            set { _getDownloadReward = value; }
        }

        public List<RoleListDatas> RoleLists {
            get {
                if (_vecRoleLists == null) {
                    _vecRoleLists = new List<RoleListDatas>();
                }

                return _vecRoleLists;
            }

            set { _vecRoleLists = value; }
        }

        public Dictionary<int, RoleStampData> RoleStampDic {
            get {
                if (_vecRoleStampDic == null) {
                    _vecRoleStampDic = new Dictionary<int, RoleStampData>();
                }

                return _vecRoleStampDic;
            }

            set { _vecRoleStampDic = value; }
        }

        /// <summary>
        /// Loaded once: a non-empty stored string is parsed as a JSON string array, otherwise an
        /// empty list is used; later reads return the cached list even if the pref changes.
        /// </summary>
        public List<string> ClothesNewList {
            get {
                if (_clothesNewList == null) {
                    string showClothesNew = ClientPrefs.ShowPhotoClothesNew;
                    if (showClothesNew != null && !showClothesNew.Equals(string.Empty)) {
                        _clothesNewList = JsonConvert.DeserializeObject<List<string>>(showClothesNew);
                    }
                    else {
                        _clothesNewList = new List<string>();
                    }
                }

                return _clothesNewList;
            }

            set { _clothesNewList = value; }
        }

        /// <summary>
        /// Returns 0 for a role with no entry instead of throwing.
        /// </summary>
        public int GetStampAmount(int roleId) {
            if (!IsStampExist(roleId)) {
                return 0;
            }
            return RoleStampDic[roleId].StampCount;
        }

        /// <summary>
        /// A first call creates the entry with an exchange count of 0 and the given stamps; later
        /// calls add to it, so AddStamp(5, 3) followed by AddStamp(5, 2) leaves 5 stamps for role
        /// 5.
        /// </summary>
        public void AddStamp(int roleId, int stampCount) {
            if(!IsStampExist(roleId)) {
                RoleStampDic[roleId] = new RoleStampData(0, 0);
                RoleStampDic[roleId].StampCount = stampCount;
            }
            else {
                RoleStampDic[roleId].StampCount += stampCount;
            }
        }

        public bool IsStampExist(int roleId) {
            return RoleStampDic.ContainsKey(roleId);
        }

        /// <summary>
        /// True only while the reward value is still 0.
        /// </summary>
        public bool IsDownloadAllRemindShow() {
            if(_getDownloadReward == 0) {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Event payload for the role dispatcher; Value stays null when the parameterless constructor
    /// is used.
    /// </summary>
    public class RoleEvent : EventBase {
        private readonly object _value;

        public RoleEvent() {
        }

        public RoleEvent(object value) {
            _value = value;
        }

        public object Value {
            get { return _value; }
        }

        /// <summary>Reply ids under the names the photo panel uses (RoleEventType values).</summary>
        public enum Func {
            EXCHAGE_CLOTHES_SUCCESS = RoleEventType.CLOTHES_CHANGE,
            EXCHAGE_SUCCESS = RoleEventType.CLOTHES_EXCHANGE,
            BUY_SUCCESS = RoleEventType.BUY_STAMP_BY_GOLD,
        }
    }

    public class ClothStatus {
        public int useState;
        public bool isNew;
    }

    public class RoleStampData {
        private int _stampCount;

        private int _exchangeCount;

        public RoleStampData(int stampCount, int exchangeCount) {
            _stampCount = stampCount;
            _exchangeCount = exchangeCount;
        }
        
        public int StampCount {
            get { return _stampCount; }
            set { _stampCount = value; }
        }
        
        public int ExchangeCount {
            get { return _exchangeCount; }
            set { _exchangeCount = value; }
        }
    }

    public class RoleListDatas {
        private int _nRoleId;
        private int _nOwnState;
        private uint _unRentTime;
        private bool _bIsNewRole;

        private Dictionary<string, ClothStatus> _mapCloth = new Dictionary<string, ClothStatus>();

        /// <summary>
        /// Parses the string form of param as a JSON object. Keys 21 (own state) and 23 (clothes)
        /// must be present, or the dictionary indexer throws; 25 (new flag) and 22 (rent time, 0
        /// when absent) are optional. A null param leaves every field at its default and no
        /// clothes.
        /// </summary>
        public RoleListDatas(int nId, object param) {
            _nRoleId = nId;

            if (param != null) {
                Dictionary<string, object> roleParam =
                    JsonConvert.DeserializeObject<Dictionary<string, object>>(param.ToString());
                
                _nOwnState = Convert.ToInt32(roleParam["21"]);
                
                if (roleParam.ContainsKey("25")) {
                    _bIsNewRole = Convert.ToBoolean(roleParam["25"]);
                }

                if (roleParam.ContainsKey("22")) {
                    _unRentTime = Convert.ToUInt32(roleParam["22"]);
                }
                else {
                    _unRentTime = 0;
                }
                
                ParseClothes(roleParam["23"].ToString());
            }
        }
        
        /// <summary>
        /// The clothes JSON maps each clothes id to an object with keys 24 (use state) and 26 (new
        /// flag). Entries are stored under the id modulo 100, so id 302 becomes "2"; an existing
        /// entry is updated in place, so a repeat call overwrites only the ids it contains.
        /// </summary>
        public void ParseClothes(string clothes) {
            String idx;
            Dictionary<string, Dictionary<string, object>> clothParam =
                JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(clothes);
            foreach (var clothId in clothParam.Keys) {
                idx = (Convert.ToInt32(clothId) % 100).ToString();
                if (!_mapCloth.ContainsKey(idx)) {
                    _mapCloth.Add(idx, new ClothStatus());
                }

                _mapCloth[idx].useState = Convert.ToInt32(clothParam[clothId]["24"]);
                _mapCloth[idx].isNew = Convert.ToBoolean(clothParam[clothId]["26"]);
            }
        }

        public int RoleId {
            get { return _nRoleId; }
        }

        public Dictionary<string, ClothStatus> Clothes {
            get { return _mapCloth; }
            set { _mapCloth = value; }
        }

        public int OwnState {
            get { return _nOwnState; }
            set { _nOwnState = value; }
        }

        public uint RentTime {
            get { return _unRentTime; }
            set { _unRentTime = value; }
        }

        public bool IsNewRole {
            get { return _bIsNewRole; }
            set { _bIsNewRole = value; }
        }
    }
}
