/*
 * Holds the player's titles and builds the title list for display. PlayerTitleList maps each owned
 * title ID to a time compared against adjusted game time. GetTitleDesignDataList loads every title
 * from the design table once and returns it with owned titles first. The icon methods look up a
 * title's design data and assign its atlas and sprite through AssignAtlasCtrl. The Send methods
 * pass title commands straight to RpcSender.
 */
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Form.Row;
using Game.Form.Table;
using Game.RpcImplement;
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Common;
using Game.Core.Extension;

namespace Game.Project.Player
{
    public class TitleInfo
    {
        /// <summary>
        /// Key is a title ID. The value is compared with GameTime's adjusted time in
        /// GetInUseTitleId, and a value below the current time means the title no longer counts as
        /// in use.
        /// </summary>
        private Dictionary<int, int> _playerTitleList;
        private List<int> _playerNewTitles;
        private int _inUseTitleId;
        private int _isShowToday;
        private bool _isInQueue;
        private List<TitleDesignData> _titleDesignDataList;
        private bool _updateTitle = true;

        /// <summary>
        /// Created empty on first read, so callers never get null from the property. The private
        /// field itself can still be null.
        /// </summary>
        public Dictionary<int, int> PlayerTitleList { get { return _playerTitleList ?? (_playerTitleList = new Dictionary<int, int>()); } set { _playerTitleList = value; } }
        public List<int> PlayerNewTitles { get { return _playerNewTitles ?? (_playerNewTitles = new List<int>()); } set { _playerNewTitles = value; } }
        public bool UpdateTitle { get { return _updateTitle; } set { _updateTitle = value; } }
        public int InUseTitleId
        {
            get { return _inUseTitleId; }
            set
            {
                _inUseTitleId = value;
            }
        }
        public int IsShowToday
        {
            get { return _isShowToday;}
            set { _isShowToday = value; }
        }
        public bool IsInQueue {
            get { return _isInQueue; }
            set { _isInQueue = value; }
        }

        public List<TitleDesignData> GetTitleDesignDataList()
        {
            if (_titleDesignDataList == null || _titleDesignDataList.Count == 0)
            {
                // The cache is rebuilt only while it is null or empty. Once it is filled, later
                // design-table changes are not picked up.
                _titleDesignDataList = new List<TitleDesignData>();
                var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<TitleDesignTable>();
                var ids = designTable.GetAllID();
                for (int i = 0; i < ids.Length; i++)
                {
                    var titleDesignData = designTable.GetDesignData(ids[i]);
                    _titleDesignDataList.Add(titleDesignData);
                }
            }

            // SortTitleList reorders the cached list in place, so the order matches the current
            // owned titles. The copy keeps callers from changing the cache.
            return new List<TitleDesignData>(SortTitleList(_titleDesignDataList));
        }

        public void SendTitleRpc(uint cmd, uint title_id)
        {
            RpcSender.TitleSystemRequest(cmd, title_id);
        }

        public void SendUpdateTitleStateRpc(uint type)
        {
            RpcSender.UpdateTitleState(type);
        }

        private List<TitleDesignData> SortTitleList(List<TitleDesignData> list)
        {
            var playerTitleList = new List<int>(PlayerTitleList.Keys);

            // Owned titles sort before unowned ones, and each group is ordered by ascending ID. If
            // titles 5 and 9 are owned and the table holds 2, 5, 7 and 9, the result is 5, 9, 2,
            // 7.
            list.Sort(delegate (TitleDesignData x, TitleDesignData y)
            {
                if (playerTitleList.Contains(x.id) && !playerTitleList.Contains(y.id))
                {
                    return -1;
                }
                if (!playerTitleList.Contains(x.id) && playerTitleList.Contains(y.id))
                {
                    return 1;
                }
                return x.id.CompareTo(y.id);
            });

            return list;
        }

        /// <summary>
        /// 0 means no title in use and is returned unchanged. Otherwise the in-use ID must be a key
        /// in _playerTitleList, and 0 is returned once the adjusted time is past its stored value.
        /// </summary>
        public int GetInUseTitleId()
        {
            if (_inUseTitleId == 0) return _inUseTitleId;
            if (GameTime.instance.GetAdjustTime() > _playerTitleList[_inUseTitleId])
                return 0;
            return _inUseTitleId;
        }

        /// <summary>
        /// ID 0 leaves the sprite untouched. The colour flag picks the colour atlas with the plain
        /// icon name, or the black-and-white atlas with the icon name plus "_bw".
        /// </summary>
        public void SetTileIcon(int id , UISprite titleSprite , bool isColor = true)
        {
            if (id == 0) return;
            var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<TitleDesignTable>();
            TitleDesignData designData = designTable.GetDesignData(id);
            var atlasName = isColor ? designData.atlasColorName : designData.atlasBwName;
            var spriteName = isColor ? designData.icon_name : designData.icon_name + "_bw";
            SetTitleSprite(titleSprite, atlasName, spriteName);
        }

        /// <summary>
        /// Returns only the sprite name; the atlas is not included. ID 0 gives an empty string.
        /// </summary>
        public string GetTileIcon(int id)
        {
            if (id == 0) return string.Empty;
            var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<TitleDesignTable>();
            TitleDesignData designData = designTable.GetDesignData(id);
            return designData.icon_name;
        }

        public void SetTileSmallIcon(int id, UISprite titleSprite)
        {
            // Unlike SetTileIcon, ID 0 blanks the sprite instead of leaving it as it was.
            if (id == 0)
            {
                titleSprite.spriteName = string.Empty;
                return;
            }

            var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<TitleDesignTable>();
            TitleDesignData designData = designTable.GetDesignData(id);
            // The small icon always uses the colour atlas, with "_s" appended to the icon name.
            SetTitleSprite(titleSprite, designData.atlasColorName, designData.icon_name + "_s");
        }

        private void SetTitleSprite(UISprite titleSprite , string atlasName , string spriteName)
        {
            // Reuses the AssignAtlasCtrl already on the sprite's object, or adds one. Every title
            // sprite loads from the TITLEROOT path, with no completion callback.
            var assignAtlasCtrl = titleSprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
            var assignAtlasData = new AssignAtlasData();
            assignAtlasData.path = GuiPathDefine.TITLEROOT;
            assignAtlasData.atlasName = atlasName;
            assignAtlasData.spriteName = spriteName;
            assignAtlasData.cb = null;
            assignAtlasCtrl.SetAtlas(assignAtlasData);
        }
    }
}
