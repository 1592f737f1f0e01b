/*
 * Shows a player's race career statistics: eight labelled record rows in a recycled scroll list,
 * plus the best rank drawn as sprite digits. Race type 1 or 2 selects the MahjongKingRecord or
 * CelebrityRecord store in PlayerData. Any other type leaves row values unwritten and every digit
 * hidden. Start captures the list items and hooks the drag callback, so it must have run before
 * SetRecord(int) is used. The chosen type is kept in the raceType field because the drag callback
 * refills rows later without receiving it.
 */
using System;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiRaceRecord : MonoBehaviour
    {
        [Tooltip("ScrollView")]
        [SerializeField]
        private UICustomScrollView _scrollView;

        [Tooltip("Grid")]
        [SerializeField]
        private UICustomGrid _grid;

        [Tooltip("單次數字Obj")]
        [SerializeField]
        private GameObject _single;

        [Tooltip("數字0")]
        [SerializeField]
        private UISprite _number0;

        [Tooltip("數字00")]
        [SerializeField]
        private UISprite _number00;

        [Tooltip("數字000")]
        [SerializeField]
        private UISprite _number000;

        [Tooltip("數字0000")]
        [SerializeField]
        private UISprite _number0000;

        [Tooltip("數字00000")]
        [SerializeField]
        private UISprite _number00000;

        /// <summary>
        /// Every item under the grid, including inactive ones, captured once in Start.
        /// </summary>
        private UICustomScrollViewItem[] _uiCustomScrollViewItem;

        /// <summary>
        /// Race type last passed to ShowRecord. SetRecord(item, idx) reads it both for the first
        /// fill and for drag refills.
        /// </summary>
        private int raceType;

        // Use this for initialization
        private void Start()
        {
            InitScrollView();
        }

        /// <summary>
        /// Hides every digit whenever the component is enabled, so an old best rank never shows
        /// before SetBestRank runs.
        /// </summary>
        private void OnEnable()
        {
            InitNumber();
        }

        /// <summary>
        /// The list is filled before the digits; the two steps share no state apart from the type
        /// argument.
        /// </summary>
        public void SetRecord(int raceType)
        {
            ShowRecord(raceType);
            SetBestRank(raceType);
        }

        /// <summary>
        /// 初始化滑動清單
        /// </summary>
        private void InitScrollView()
        {
            // true includes inactive children, so items are captured even though they are hidden
            // right after.
            _uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = OnDragChangeRewardInfo;

            foreach (var item in _uiCustomScrollViewItem)
            {
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 顯示紀錄
        /// </summary>
        private void ShowRecord(int raceType)
        {
            var no = 0;
            // Only the first eight items get data, one per record kind; any further items are
            // hidden. The raceType field is assigned inside the loop, so with no items it keeps
            // its old value.
            foreach (var item in _uiCustomScrollViewItem)
            {
                if (no >= 8)
                {
                    item.gameObject.SetActive(false);
                    no++;
                }
                else
                {
                    this.raceType = raceType;
                    SetRecord(item, no);
                    item.gameObject.SetActive(true);
                    no++;
                }
            }

            _grid.Reposition();
            _scrollView.ResetPosition();
        }

        /// <summary>
        /// 設定紀錄
        /// </summary>
        /// <param name="uiCustomScrollViewItem">清單物件</param>
        /// <param name="idx">訊息Index</param>
        private void SetRecord(UICustomScrollViewItem uiCustomScrollViewItem, int idx)
        {
            // GetAddComponent supplies the GridItemRaceRecord through which the row's labels are
            // reached.
            var recordData = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRaceRecord>();

            // idx is zero-based while names and values are keyed 1 to 8, so idx 0 shows record 1.
            recordData.RecordName.text = RecordName(idx + 1);
            // Types other than 1 and 2 leave RecordInfo with whatever text it already had.
            if (raceType == 1)
            {
                recordData.RecordInfo.text = MahjongRecordInfo(idx + 1);
            }
            else if (raceType == 2)
            {
                recordData.RecordInfo.text = CelebrityRecordInfo(idx + 1);
            }
        }

        /// <summary>
        /// 設定最佳名次
        /// </summary>
        /// <param name="raceType">比賽類型(1:麻王;2:名人堂)</param>
        private void SetBestRank(int raceType)
        {
            // Example: best rank 123 gives "123", length 3, so SetNum000 puts 3, 2 and 1 into
            // _number0, _number00 and _number000. An empty string (any other type) or more than
            // five digits matches no case, so every digit stays hidden from InitNumber.
            InitNumber();
            var number = string.Empty;
            if (raceType == 1)
            {
                number = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetBestRank().ToString();
            }
            else if (raceType == 2)
            {
                number = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetBestRank().ToString();
            }
            
            switch (number.Length)
            {
                case 1:
                    SetNum0(number);
                    break;

                case 2:
                    SetNum00(number);
                    break;

                case 3:
                    SetNum000(number);
                    break;

                case 4:
                    SetNum0000(number);
                    break;

                case 5:
                    SetNum00000(number);
                    break;
            }
        }

        /// <summary>
        /// 重置數字
        /// </summary>
        private void InitNumber()
        {
            // Resets the digit row to its blank state; SetBestRank and OnEnable both rely on it.
            _number0.gameObject.SetActive(false);
            _number00.gameObject.SetActive(false);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _single.transform.localPosition = new Vector3(-15, 5, 0);
        }

        /// <summary>
        /// 顯示個數數字時
        /// </summary>
        /// <param name="numberStr">顯示的數字</param>
        private void SetNum0(string numberStr)
        {
            // Digits fill from _number0 (ones) leftward. _single shifts 45 on x per extra digit:
            // -195, -150, -105, -60 and -15 for one to five digits.
            _number0.spriteName = NumberName(numberStr);

            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(false);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _single.transform.localPosition = new Vector3(-195, 5, 0);
        }

        /// <summary>
        /// 顯示10個數字時
        /// </summary>
        /// <param name="numberStr">顯示的數字</param>
        private void SetNum00(string numberStr)
        {
            // Characters are read in reverse, so the last one (the ones digit) goes to _number0
            // and the first to the highest sprite in use.
            var numberChar = numberStr.ToCharArray();
            _number0.spriteName = NumberName(numberChar[1].ToString());
            _number00.spriteName = NumberName(numberChar[0].ToString());

            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _single.transform.localPosition = new Vector3(-150, 5, 0);
        }

        /// <summary>
        /// 顯示100個數字時
        /// </summary>
        /// <param name="numberStr">顯示的數字</param>
        private void SetNum000(string numberStr)
        {
            var numberChar = numberStr.ToCharArray();
            _number0.spriteName = NumberName(numberChar[2].ToString());
            _number00.spriteName = NumberName(numberChar[1].ToString());
            _number000.spriteName = NumberName(numberChar[0].ToString());

            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _single.transform.localPosition = new Vector3(-105, 5, 0);
        }

        /// <summary>
        /// 顯示1000個數字時
        /// </summary>
        /// <param name="numberStr">顯示的數字</param>
        private void SetNum0000(string numberStr)
        {
            var numberChar = numberStr.ToCharArray();
            _number0.spriteName = NumberName(numberChar[3].ToString());
            _number00.spriteName = NumberName(numberChar[2].ToString());
            _number000.spriteName = NumberName(numberChar[1].ToString());
            _number0000.spriteName = NumberName(numberChar[0].ToString());

            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(true);
            _number00000.gameObject.SetActive(false);
            _single.transform.localPosition = new Vector3(-60, 5, 0);
        }

        /// <summary>
        /// 顯示10000個數字時
        /// </summary>
        /// <param name="numberStr">顯示的數字</param>
        private void SetNum00000(string numberStr)
        {
            var numberChar = numberStr.ToCharArray();
            _number0.spriteName = NumberName(numberChar[4].ToString());
            _number00.spriteName = NumberName(numberChar[3].ToString());
            _number000.spriteName = NumberName(numberChar[2].ToString());
            _number0000.spriteName = NumberName(numberChar[1].ToString());
            _number00000.spriteName = NumberName(numberChar[0].ToString());

            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(true);
            _number00000.gameObject.SetActive(true);
            _single.transform.localPosition = new Vector3(-15, 5, 0);
        }

        /// <summary>
        /// 轉換數字名稱
        /// </summary>
        /// <param name="nameStr">名稱</param>
        /// <returns>轉換後的名稱</returns>
        private string NumberName(string nameStr)
        {
            // Example: "7" becomes countclock_num7.
            var resultName = string.Format("countclock_num{0}", nameStr);
            return resultName;
        }

        /// <summary>
        /// 名次條目名稱設定
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>名次內容</returns>
        private string RecordName(int index)
        {
            // An index outside 1 to 8 returns an empty string.
            var recordName = string.Empty;
            switch (index)
            {
                case 1:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_1);
                    break;

                case 2:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_2);
                    break;

                case 3:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_3);
                    break;

                case 4:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_4);
                    break;

                case 5:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_5);
                    break;

                case 6:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_6);
                    break;

                case 7:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_7);
                    break;

                case 8:
                    recordName = DefString.GetString(DefString.Define.RACE_RECORD_8);
                    break;
            }

            return recordName;
        }

        /// <summary>
        /// 麻王名次條目內容設定
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>名次內容</returns>
        private string MahjongRecordInfo(int index)
        {
            // An index outside 1 to 8 returns "0". ToString("N0") adds the current culture's group
            // separators and no decimals, so 12345 shows as 12,345 under an English culture.
            var recordInfo = (uint)0;
            switch (index)
            {
                case 1:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetJoinCount();
                    break;

                case 2:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetMaxScore();
                    break;

                case 3:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetBestRank();
                    break;

                case 4:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetSingleMaxScore();
                    break;

                case 5:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetRank1Count();
                    break;

                case 6:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetRank10UpCount();
                    break;

                case 7:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetRank30UpCount();
                    break;

                case 8:
                    recordInfo = SingletonBase<PlayerData>.Instance.MahjongKingRecord.GetRank50UpCount();
                    break;
            }

            return recordInfo.ToString("N0");
        }

        /// <summary>
        /// 名人堂條目內容設定
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>名次內容</returns>
        private string CelebrityRecordInfo(int index)
        {
            // Same index mapping as MahjongRecordInfo, read from CelebrityRecord instead.
            var recordInfo = (uint)0;
            switch (index)
            {
                case 1:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetJoinCount();
                    break;

                case 2:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetMaxScore();
                    break;

                case 3:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetBestRank();
                    break;

                case 4:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetSingleMaxScore();
                    break;

                case 5:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetRank1Count();
                    break;

                case 6:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetRank10UpCount();
                    break;

                case 7:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetRank30UpCount();
                    break;

                case 8:
                    recordInfo = SingletonBase<PlayerData>.Instance.CelebrityRecord.GetRank50UpCount();
                    break;
            }

            return recordInfo.ToString("N0");
        }

        /// <summary>
        /// 拉動改變訊息
        /// </summary>
        /// <param name="idx">訊息Index</param>
        /// <param name="uiCustomScrollViewItem">清單物件</param>
        /// <returns>拉動結果</returns>
        private bool OnDragChangeRewardInfo(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            // Refuses indices outside 0 to 7, the same eight entries ShowRecord fills. Otherwise
            // it refills the recycled item for that index using the stored raceType.
            if (idx < 0 || idx >= 8)
            {
                return false;
            }

            SetRecord(uiCustomScrollViewItem, idx);
            return true;
        }
    }
}
