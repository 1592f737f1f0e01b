/*
 * Caches bulletin board entries in memory by page number, together with TotalPages and NowPage
 * counters that callers set. SetPageData replaces any list already stored for a page. GetPageData
 * returns a new empty list for a page that is not stored, so IsPageDataExist is what tells a
 * missing page from an empty one.
 */
using System.Collections.Generic;
using Game.Project.Data;
using Game.Core.Common;

namespace Game.Project.Manager
{
    public class BulletinBoardManager:SingletonBase<BulletinBoardManager>
    {
        Dictionary<uint, List<BulletinBoardData>> _dict;

        public BulletinBoardManager()
            : base()
        {
            _dict = new Dictionary<uint, List<BulletinBoardData>>();
        }

        public uint TotalPages { get; set; }
        public uint NowPage { get; set; }

        public void SetPageData(uint page, List<BulletinBoardData> list)
        {
            _dict[page] = list;
        }

        public List<BulletinBoardData> GetPageData(uint page)
        {
            if (IsPageDataExist(page))
            {
                return _dict[page];
            }
            else
            {
                return new List<BulletinBoardData>();
            }
        }

        public bool IsPageDataExist(uint page)
        {
            return _dict.ContainsKey(page);
        }

        public void Clear()
        {
            // Drops the cached pages only. TotalPages and NowPage keep their values.
            _dict.Clear();
        }
    }
}
