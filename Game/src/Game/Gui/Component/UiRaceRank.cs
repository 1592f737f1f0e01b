/*
 * Renders a race leaderboard panel: three podium slots for the top ranks, a scrollable grid for
 * every later row, a separate entry for the local player, and a date-range label. SetRank shows
 * the filled panel and hides the empty-state panel. SetEmptyRankInfo does the reverse and draws
 * the player's character portrait. Awake hides both panels and captures the grid rows once; when
 * more rows are needed, clones are made from list index 1, so that index must exist. Each SetRank
 * call clears every slot through InitRank before writing. Clones are kept and hidden, not
 * destroyed, when a later list is shorter.
 */
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiRaceRank : MonoBehaviour
    {
        /// <summary>
        /// Groups the no-data panel. SetEmptyRankUI fills its text and portrait, and it is the only
        /// method that turns the panel on.
        /// </summary>
        [Tooltip("檔位資訊")]
        [SerializeField]
        private EmptyObj _emptyRankObj;

        /// <summary>
        /// Root of the filled leaderboard. SetRankInfoList shows it, while Awake and SetEmptyRankUI
        /// hide it.
        /// </summary>
        [Tooltip("檔位資訊")]
        [SerializeField]
        private GameObject _rankObj;

        [Tooltip("檔位表")]
        [SerializeField]
        private UIScrollView _scrollView;

        /// <summary>
        /// Its height is reset to 620 by InitRank and grown by 150 for each leaderboard row past
        /// the third.
        /// </summary>
        [Tooltip("藍底")]
        [SerializeField]
        private UISprite _background;

        [Tooltip("時間")]
        [SerializeField]
        private UILabel _timerText;

        [Tooltip("說明")]
        [SerializeField]
        private UILabel _infoText;

        [Tooltip("\"名次\"")]
        [SerializeField]
        private UILabel _rankText;

        [Tooltip("玩家名稱")]
        [SerializeField]
        private UILabel _nameText;

        [Tooltip("分數")]
        [SerializeField]
        private UILabel _scoreText;

        [Tooltip("第一名")]
        [SerializeField]
        private RankInfoTop3 _firstRank;

        [Tooltip("第二名")]
        [SerializeField]
        private RankInfoTop3 _secondRank;

        [Tooltip("第三名")]
        [SerializeField]
        private RankInfoTop3 _thirdRank;

        /// <summary>
        /// Standalone row for the local player, filled from PlayerData rather than from the
        /// leaderboard list.
        /// </summary>
        [Tooltip("玩家排名")]
        [SerializeField]
        private GridItemRaceRank _mineRank;

        [Tooltip("Grid物件")]
        [SerializeField]
        private UIGrid _listGrid;

        /// <summary>
        /// Grid rows in child order. Index 0 is never fed a leaderboard row: its turn in the fill
        /// loop writes _mineRank instead. Index i from 1 shows leaderboard entry i + 2, so slot 1
        /// holds the fourth row.
        /// </summary>
        private List<GridItemRaceRank> _gridItemRaceRankList;

        /// <summary>
        /// Outline and gradient colours applied by SetTop3PlayerNameColor when a podium slot
        /// matches the local player's rank; otherwise black and white are used.
        /// </summary>
        private Color playerNameEffectColor = new Color(0, 58.0f / 255.0f, 133.0f / 255.0f, 1);

        private Color playerNameGradientColor = new Color(1, 244.0f / 255.0f, 188.0f / 255.0f, 1);

        /// <summary>
        /// Both panels start hidden, so nothing shows until SetRank or SetEmptyRankInfo is called.
        /// </summary>
        private void Awake()
        {
            _emptyRankObj.GameObject.SetActive(false);
            _rankObj.gameObject.SetActive(false);
            InitScrollView();
        }

        /// <summary>
        /// isPreRank selects the shifted date range from SetPreRaceTimer instead of the race's own
        /// start and end.
        /// </summary>
        public void SetRank(RaceData data, bool isPreRank)
        {
            SetRankInfoList(data, isPreRank);
        }

        public void SetEmptyRankInfo()
        {
            // The empty-state portrait uses the local player's character and clothing numbers.
            SetEmptyRankUI(SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
        }

        /// <summary>
        /// 初始化滑動清單
        /// </summary>
        private void InitScrollView()
        {
            // GetComponentsInChildren without the include-inactive flag skips inactive children,
            // so only rows active at Awake are captured.
            var gridItemRaceRank = _listGrid.GetComponentsInChildren<GridItemRaceRank>();
            _gridItemRaceRankList = new List<GridItemRaceRank>();
            
            for (var i = 0; i < gridItemRaceRank.Length; i++)
            {
                _gridItemRaceRankList.Add(gridItemRaceRank[i]);
            }
        }

        /// <summary>
        /// 設定名次資訊
        /// </summary>
        private void SetRankInfo()
        {
            _rankText.text = DefString.GetString(DefString.Define.RACE_RANK);
            _nameText.text = DefString.GetString(DefString.Define.RACE_PLAYER_NAME);
            _scoreText.text = DefString.GetString(DefString.Define.RACE_SCORE);
            _infoText.text = DefString.GetString(DefString.Define.RACE_RANK_COUNT_DOWN);
        }

        /// <summary>
        /// type 2 keeps the stored start and end. Type 1 with param 0 moves both back one day, and
        /// with params 1 to 7 moves both back one week. Any other type or param leaves both at 0,
        /// and those zeros are passed to SetRaceTimer as they are.
        /// </summary>
        private void SetPreRaceTimer(RaceData data)
        {
            var startTime = (uint)0;
            var endTime = (uint)0;

            if (data.RaceTimeType == 2)
            {
                startTime = data.StartTime;
                endTime = data.EndTime;
            }
            else if (data.RaceTimeType == 1)
            {
                switch (data.RaceTimeParam)
                {
                    // 每日
                    case 0:
                        startTime = data.StartTime - GameTime.ONE_DAY_TIMESTAMP;
                        endTime = data.EndTime - GameTime.ONE_DAY_TIMESTAMP;
                        break;
                    // 週
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        startTime = data.StartTime - GameTime.ONE_WEEK_TIMESTAMP;
                        endTime = data.EndTime - GameTime.ONE_WEEK_TIMESTAMP;
                        break;
                }
            }
            
            SetRaceTimer(startTime, endTime);
        }

        /// <summary>
        /// 設定時間文字
        /// </summary>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">結束時間</param>
        private void SetRaceTimer(uint startTime, uint endTime)
        {
            _timerText.text = TimeToDate(startTime, endTime);
        }

        /// <summary>
        /// 設定名次資訊
        /// </summary>
        /// <param name="data">比賽資訊</param>
        /// <param name="isPreRank">是否為預告期排行榜</param>
        private void SetRankInfoList(RaceData data, bool isPreRank = false)
        {
            // 獲得排行榜資訊
            var leaderboardList = SingletonBase<PlayerData>.Instance.Race.GetLeaderboardList(data.Id);

            // _rankObj is already a GameObject, so .gameObject returns itself.
            if (!_rankObj.activeSelf)
            {
                _rankObj.gameObject.SetActive(true);
            }
            _emptyRankObj.GameObject.SetActive(false);

            // 把grid child複製成足夠人數
            while (_gridItemRaceRankList.Count - 1 < leaderboardList.Count - 3)
            {
                // The loop grows the list until Count - 1 >= rows - 3, that is, Count >= rows - 2:
                // slot 0 plus one slot for each row after the top three. With 10 rows and 2
                // captured items it clones slot 1 six times and ends at Count 8, so slots 1 to 7
                // cover rows 4 to 10. With three or fewer rows nothing is cloned.
                var newItemObj = Instantiate(_gridItemRaceRankList[1].gameObject);
                // Parenting under the grid lets Reposition lay the clone out; scale is reset to
                // one after reparenting.
                newItemObj.transform.parent = _listGrid.transform;
                newItemObj.transform.localScale = Vector3.one;
                var newItem = newItemObj.GetComponent<GridItemRaceRank>();
                _gridItemRaceRankList.Add(newItem);
            }

            // Clears the podium, every grid slot and the background height before any data is
            // written, so rows from a previous race never remain.
            InitRank();
            // Fills a podium slot only for rows 0 to 2 that exist. With one row, the second and
            // third slots stay blank from InitRank.
            for (var i = 0; i < 3; i++)
            {
                if (i < leaderboardList.Count)
                {
                    var leaderboardData = leaderboardList[i];
                    if (i == 0)
                    {
                        SetFirstRankInfo(leaderboardData);
                    }
                    else if (i == 1)
                    {
                        SetSecondRankInfo(leaderboardData);
                    }
                    else if (i == 2)
                    {
                        SetThirdRankInfo(leaderboardData);
                    }
                }
            }

            // Walks every slot, including clones from earlier calls. Slot 0 triggers the
            // local-player entry, slot i shows row i + 2 when it exists, and any slot without a
            // row is hidden.
            for (var i = 0; i < _gridItemRaceRankList.Count; i++)
            {
                if (i == 0)
                {
                    SetMineRankInfo(data.Id);
                }
                else if ((i + 2) < leaderboardList.Count)
                {
                    var leaderboardData = leaderboardList[i + 2];
                    SetTop50RankInfo(i, leaderboardData, data.Id);
                }
                else
                {
                    _gridItemRaceRankList[i].gameObject.SetActive(false);
                }
            }
            
            // Layout is recomputed after the show/hide pass so it reflects the final set of active
            // slots.
            _listGrid.Reposition();
            
            // Example: 8 rows gives count 5 and height 620 + 750 = 1370. Below three rows, the 620
            // set by InitRank stays.
            if (leaderboardList.Count >= 3)
            {
                var count = leaderboardList.Count - 3;
                _background.height = 620 + 150 * count;
            }

            if (isPreRank)
            {
                SetPreRaceTimer(data);
            }
            else
            {
                SetRaceTimer(data.StartTime, data.EndTime);
            }

            SetRankInfo();
            // The scroll position is reset last, after the layout and height have changed.
            _scrollView.ResetPosition();
        }

        /// <summary>
        /// 初始化資訊
        /// </summary>
        private void InitRank()
        {
            _firstRank.Icon.atlas = null;
            _firstRank.PlayerName.text = string.Empty;
            _firstRank.Score.text = string.Empty;
            SetTop3InitColor(_firstRank.PlayerName);

            _secondRank.Icon.atlas = null;
            _secondRank.PlayerName.text = string.Empty;
            _secondRank.Score.text = string.Empty;
            SetTop3InitColor(_secondRank.PlayerName);

            _thirdRank.Icon.atlas = null;
            _thirdRank.PlayerName.text = string.Empty;
            _thirdRank.Score.text = string.Empty;
            SetTop3InitColor(_thirdRank.PlayerName);

            // Grid slots keep their active state here; SetRankInfoList decides their visibility
            // afterwards.
            for (var i = 0; i < _gridItemRaceRankList.Count; i++)
            {
                var rankInfo = _gridItemRaceRankList[i];
                rankInfo.Icon.atlas = null;
                rankInfo.PlayerName.text = string.Empty;
                rankInfo.Rank.text = string.Empty;
                rankInfo.Score.text = string.Empty;
            }

            _background.height = 620;
        }

        private void SetEmptyRankUI(int roleId, int clothId)
        {
            // Hides the filled panel and shows the empty one. The portrait comes from
            // GameFunc.SetMMHalfAtlas with the given role and cloth numbers.
            _emptyRankObj.Info.text = DefString.GetString(DefString.Define.RACE_RANK_NO_DATA);
            GameFunc.SetMMHalfAtlas(_emptyRankObj.Role, roleId, clothId);
            _rankObj.SetActive(false);
            _emptyRankObj.GameObject.SetActive(true);
        }

        /// <summary>
        /// 設定第一名資訊
        /// </summary>
        /// <param name="data">排行榜資訊</param>
        private void SetFirstRankInfo(LeaderboardRowData data)
        {
            // The icon is set from the row's RoleId with 0 as the third argument. The score text
            // is prefixed with an NGUI colour tag.
            GameFunc.SetMMIconAtlas(_firstRank.Icon, (int)data.RoleId, 0);
            _firstRank.PlayerName.text = data.Name;
            _firstRank.Score.text =  string.Format("[3c2424]{0}", data.Score.ToString());
            // Passing 1 highlights the name when the local player's rank in the current race is
            // first; the second and third setters pass 2 and 3.
            SetTop3PlayerNameColor(_firstRank.PlayerName, 1);
        }

        /// <summary>
        /// 設定第二名資訊
        /// </summary>
        /// <param name="data">排行榜資訊</param>
        private void SetSecondRankInfo(LeaderboardRowData data)
        {
            GameFunc.SetMMIconAtlas(_secondRank.Icon, (int)data.RoleId, 0);
            _secondRank.PlayerName.text = data.Name;
            _secondRank.Score.text = string.Format("[3c2424]{0}", data.Score.ToString());
            SetTop3PlayerNameColor(_secondRank.PlayerName, 2);
        }

        /// <summary>
        /// 設定第三名資訊
        /// </summary>
        /// <param name="data">排行榜資訊</param>
        private void SetThirdRankInfo(LeaderboardRowData data)
        {
            GameFunc.SetMMIconAtlas(_thirdRank.Icon, (int)data.RoleId, 0);
            _thirdRank.PlayerName.text = data.Name;
            _thirdRank.Score.text = string.Format("[3c2424]{0}", data.Score.ToString());
            SetTop3PlayerNameColor(_thirdRank.PlayerName, 3);
        }

        /// <summary>
        /// 設定玩家名次
        /// </summary>
        private void SetMineRankInfo(uint raceId)
        {
            // Every value comes from PlayerData, not from the leaderboard, so the entry is filled
            // even when the player has no row in the list.
            GameFunc.SetMMIconAtlas(_mineRank.Icon, SingletonBase<PlayerData>.Instance.Role.CharNo, 0);
            _mineRank.PlayerName.text = SingletonBase<PlayerData>.Instance.Info.Nickname;
            _mineRank.Score.text = SingletonBase<PlayerData>.Instance.Race.GetScore(raceId).ToString();
            // A rank of 0 shows the RACE_RANK_NONE string instead of a number.
            _mineRank.Rank.text = SingletonBase<PlayerData>.Instance.Race.GetRank(raceId) == 0 ?
                DefString.GetString(DefString.Define.RACE_RANK_NONE) :
                SingletonBase<PlayerData>.Instance.Race.GetRank(raceId).ToString();
            _mineRank.BackgroundSp.gameObject.SetActive(true);

            // 自身稱號
            var selfTitleId = SingletonBase<PlayerData>.Instance.TitleInfo.GetInUseTitleId();
            // Title id 0 hides the title object. Any other id draws its icon through TitleInfo and
            // then shows it.
            if (selfTitleId == 0)
            {
                _mineRank.TitleObj.SetActive(false);
            }
            else
            {
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon(selfTitleId, _mineRank.TitleSprite, true);
                _mineRank.TitleObj.SetActive(true);
            }
        }

        /// <summary>
        /// 設定排行榜
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="data">排行榜資訊</param>
        /// <param name="raceId">比賽Id</param>
        private void SetTop50RankInfo(int index, LeaderboardRowData data, uint raceId)
        {
            GameFunc.SetMMIconAtlas(_gridItemRaceRankList[index].Icon, (int)data.RoleId, 0);
            _gridItemRaceRankList[index].PlayerName.text = data.Name;
            _gridItemRaceRankList[index].Score.text = data.Score.ToString();
            _gridItemRaceRankList[index].Rank.text = data.Rank.ToString();
            // The highlight background marks a row as the local player's by matching its Name
            // against the local nickname.
            _gridItemRaceRankList[index].BackgroundSp.gameObject.SetActive(data.Name == SingletonBase<PlayerData>.Instance.Info.Nickname);
            _gridItemRaceRankList[index].gameObject.SetActive(true);

            // Same title rule as the local entry, except the object is shown before its icon is
            // set.
            if (data.TitleId == 0)
            {
                _gridItemRaceRankList[index].TitleObj.SetActive(false);
            }
            else
            {
                _gridItemRaceRankList[index].TitleObj.SetActive(true);
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon((int)data.TitleId, _gridItemRaceRankList[index].TitleSprite, true);
            }
        }

        /// <summary>
        /// 設定前3名的初始顏色
        /// </summary>
        /// <param name="playerName">玩家名字</param>
        private static void SetTop3InitColor(UILabel playerName)
        {
            playerName.effectColor = Color.black;
            playerName.gradientTop = Color.white;
            playerName.gradientBottom = Color.white;
        }

        /// <summary>
        /// 設定前3名的顏色
        /// </summary>
        /// <param name="playerName">玩家名字</param>
        /// <param name="rank">玩家名次</param>
        private void SetTop3PlayerNameColor(UILabel playerName, uint rank)
        {
            // Compares the podium position with the player's rank for Race.RaceId, the race stored
            // in PlayerData, not with the id passed to SetRankInfoList.
            if (rank == SingletonBase<PlayerData>.Instance.Race.GetRank(SingletonBase<PlayerData>.Instance.Race.RaceId))
            {
                playerName.effectColor = playerNameEffectColor;
                playerName.gradientTop = playerNameGradientColor;
                playerName.gradientBottom = playerNameGradientColor;
            }
            else
            {
                playerName.effectColor = Color.black;
                playerName.gradientTop = Color.white;
                playerName.gradientBottom = Color.white;
            }
        }

        /// <summary>
        /// 時間時間轉換內容
        /// </summary>
        /// <param name="startTimeStamp">開始的時間</param>
        /// <param name="endTimeStamp">結束時間</param>
        /// <returns>顯示的時間</returns>
        private static string TimeToDate(uint startTimeStamp, uint endTimeStamp)
        {
            // Year, month and day are printed unpadded, while hour and minute use two digits, so
            // 9:05 prints as 09:05. The two instants are joined by " ~ ".
            var resultTime = string.Empty;
            var startInfo = GameTime.instance.UnixTimeStampToDateTime(startTimeStamp);
            var endInfo = GameTime.instance.UnixTimeStampToDateTime(endTimeStamp);
            resultTime = string.Format("{0}/{1}/{2} {3:D2}:{4:D2} ~ {5}/{6}/{7} {8:D2}:{9:D2}",
                startInfo.Year, startInfo.Month, startInfo.Day, startInfo.Hour, startInfo.Minute,
                endInfo.Year, endInfo.Month, endInfo.Day, endInfo.Hour, endInfo.Minute);
            return resultTime;
        }

        /// <summary>
        /// Inspector-serialized holder for one podium slot. The properties only wrap the private
        /// fields, and this panel reads Icon, PlayerName and Score.
        /// </summary>
        [System.Serializable]
        private class RankInfoTop3
        {
            [Tooltip("物件")]
            [SerializeField]
            private GameObject gameObject;

            [Tooltip("頭像物件")]
            [SerializeField]
            private GameObject iconObj;

            [Tooltip("頭像")]
            [SerializeField]
            private UISprite icon;

            [Tooltip("玩家名稱")]
            [SerializeField]
            private UILabel playerName;

            [Tooltip("分數")]
            [SerializeField]
            private UILabel score;

            /// <summary>
            /// 取得或設定物件
            /// </summary>
            public GameObject GameObject
            {
                get { return gameObject; }
                set { gameObject = value; }
            }

            /// <summary>
            /// 取得或設定頭像物件
            /// </summary>
            public GameObject IconObj
            {
                get { return iconObj; }
                set { iconObj = value; }
            }

            /// <summary>
            /// 取得或設定頭像
            /// </summary>
            public UISprite Icon
            {
                get { return icon; }
                set { icon = value; }
            }

            /// <summary>
            /// 取得或設定玩家名稱
            /// </summary>
            public UILabel PlayerName
            {
                get { return playerName; }
                set { playerName = value; }
            }

            /// <summary>
            /// 取得或設定分數
            /// </summary>
            public UILabel Score
            {
                get { return score; }
                set { score = value; }
            }
        }

        /// <summary>
        /// Inspector-serialized holder for the empty-state panel: its root object, portrait sprite
        /// and message label.
        /// </summary>
        [System.Serializable]
        private class EmptyObj
        {
            [Tooltip("物件")]
            [SerializeField]
            private GameObject gameObject;

            [Tooltip("玩家頭像")]
            [SerializeField]
            private UISprite role;

            [Tooltip("說明")]
            [SerializeField]
            private UILabel info;

            /// <summary>
            /// 取得或設定物件
            /// </summary>
            public GameObject GameObject
            {
                get { return this.gameObject; }

                set { this.gameObject = value; }
            }

            /// <summary>
            /// 取得或設定玩家頭像
            /// </summary>
            public UISprite Role
            {
                get { return this.role; }

                set { this.role = value; }
            }

            /// <summary>
            /// 取得或設定說明
            /// </summary>
            public UILabel Info
            {
                get { return this.info; }

                set { this.info = value; }
            }
        }
    }
}
