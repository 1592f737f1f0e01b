/*
 * Fills a scrolling list of race tables and handles clicks on it. Awake gathers the row objects
 * already under _listGrid into a pool; ShowRaceTableList fetches and sorts the player's tables,
 * clones the first row until there are enough, fills one row per table and hides the rest. Row i
 * and _tableInfos[i] stay aligned, which is how TableItemOnClick and SignUpForPicking find the
 * clicked table. Sign-up checks compare the player's money of the table's coin type against its
 * limits and branch on the returned code to open the join board, a deposit prompt or a limit
 * message.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Core.Common;
using Game.Common;
using Game.Project;
using Game.Project.Mj;
using Game.Project.Player;
using Game.Project.Data;

namespace Game.Gui.Component
{
    public class UiTableListRace : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView _scrollView;

        [SerializeField]
        private UIGrid _grid;

        [SerializeField]
        private UIGrid _listGrid;

        [SerializeField]
        private UIButton _bannerBtn;

        [SerializeField]
        private UISprite _banner;

        /// <summary>
        /// Pool of row objects; it grows in ShowTableList but never shrinks, and extra rows are
        /// hidden.
        /// </summary>
        private List<GridItemTable> _gridItemTableList;

        /// <summary>
        /// Sorted tables, index-aligned with the first rows of _gridItemTableList.
        /// </summary>
        private List<TableInfo> _tableInfos = new List<TableInfo>();

        void Awake()
        {
            // GetComponentsInChildren without arguments skips inactive objects, so only rows
            // active at Awake enter the pool.
            InitScrollView();
        }

        void Start()
        {
             // The banner button switches to the race sub-scene through BtnOnClick.
             _bannerBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = BtnOnClick;
        }

        public void ShowRaceTableList()
        {
            ShowTableList();
        }

        private void InitScrollView()
        {
            GridItemTable[] gridItemTableArray = _listGrid.GetComponentsInChildren<GridItemTable>();

            _gridItemTableList = new List<GridItemTable>();

            for (int i = 0; i < gridItemTableArray.Length; i++)
            {
                _gridItemTableList.Add(gridItemTableArray[i]);
                _gridItemTableList[i].Btn.gameObject.AddMissingComponent<UIEventListener>().onClick = TableItemOnClick;
            }
        }

        private void ShowTableList()
        {
            List<TableInfo> tables = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfoList();
            // The list is re-sorted by game type each time it is shown.
            _tableInfos = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfoBySort(TableListsData.TableListOrderType.GAME_TYPE, tables);

            string info = string.Empty;
            string infoAmount = string.Empty;
            int signUpType = 0;
            bool isShowIcon = false;
            int tableScore = 0;

            // With no current race (RaceId 0) the type is 0, so only race type 1 gets
            // "tableList_banner"; every other value uses "tableList_banner1".
            int raceType = SingletonBase<PlayerData>.Instance.Race.RaceId == 0 ? 0 : SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId).RaceType;
            _banner.spriteName = raceType == 1 ? "tableList_banner" : "tableList_banner1";
            // Clones row 0 until the pool covers every table, so the pool must hold at least one
            // row; each clone is parented, scaled to one and wired to TableItemOnClick.
            while (_gridItemTableList.Count < _tableInfos.Count)
            {
                GameObject item = GameObject.Instantiate(_gridItemTableList[0].gameObject);
                item.transform.parent = _listGrid.transform;
                item.transform.localScale = Vector3.one;
                GridItemTable gridItemTable = item.GetComponent<GridItemTable>();
                _gridItemTableList.Add(gridItemTable);
                gridItemTable.Btn.gameObject.AddMissingComponent<UIEventListener>().onClick = TableItemOnClick;
            }
            //顯示桌子列表
            for (int i = 0; i < _gridItemTableList.Count; i++)
            {
                // Rows beyond the table count are hidden rather than destroyed, so they can be
                // reused when the list grows again.
                if (i < _tableInfos.Count)
                {
                    info = GetInfoText(_tableInfos[i]);
                    infoAmount = GetInfoAmountText(_tableInfos[i]);
                    signUpType = SignUpType(_tableInfos[i]);
                    isShowIcon = IsShowIcon(_tableInfos[i]);
                    tableScore = GetTableBaseScore(_tableInfos[i]);
                    SetTableItem(_gridItemTableList[i], info, infoAmount, signUpType, isShowIcon, tableScore);
                    _gridItemTableList[i].gameObject.SetActive(true);
                }
                else
                {
                    _gridItemTableList[i].gameObject.SetActive(false);
                }
            }

            _listGrid.Reposition();
            // After repositioning, the list grid's y is set to -180 before the outer grid and
            // scroll view reset.
            _listGrid.transform.localPosition = new Vector3(_listGrid.transform.localPosition.x, -180, _listGrid.transform.localPosition.z);
            _grid.Reposition();
            _scrollView.ResetPosition();
        }

         // 設定桌子清單 Item 外觀，不可報名時鎖住按鈕
        private void SetTableItem(GridItemTable gridItemTable, string info, string infoAmount, int signUpType, bool isShowIcon, int tableScore)
        {
            // Only signUpType 1 gives an enabled button with the light color tag; every other code
            // disables it and greys the text.
            UIButtonColor.State btnState = signUpType == 1 ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
            string btnColor = signUpType == 1 ? "[FFFAB4]" : "[787878]";
            gridItemTable.Info.text = info;
            gridItemTable.RoundText.text = infoAmount;
            // Every visual field is reset first because pooled rows keep whatever the previous
            // table set on them.
            gridItemTable.BtnLock.gameObject.SetActive(false);
            gridItemTable.Btn.enabled = true;
            gridItemTable.Icon.gameObject.SetActive(false);
            gridItemTable.Btn.normalSprite = "BTN_Purple";

            if (signUpType != 1)
            {
                gridItemTable.BtnLock.gameObject.SetActive(true);
                gridItemTable.Btn.enabled = false;
            }

            RaceData raceData = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);

            //是否是賽事桌
            if (isShowIcon)
            {
                gridItemTable.Icon.gameObject.SetActive(true);
                gridItemTable.Icon.spriteName = raceData.RaceType == 1 ? "mahjong_icon" : "celebrity_icon";
            }

            // The base-score bonus is shown only for race type 1 and a score above zero.
            if (tableScore > 0 && raceData.RaceType == 1)
            {
                gridItemTable.TableScoreTitle.gameObject.SetActive(true);
                gridItemTable.TableScore.gameObject.SetActive(true);
                gridItemTable.TableScore.text = "+" + tableScore;
            }
            else
            {
                gridItemTable.TableScoreTitle.gameObject.SetActive(false);
                gridItemTable.TableScore.gameObject.SetActive(false);
            }

            // The bracketed hex prefix is an NGUI color tag applied to the localized button text.
            gridItemTable.BtnText.text = string.Format("{0}{1}", btnColor, DefString.GetString(1101));
            gridItemTable.Btn.SetState(btnState, true);
        }
        
        //設定桌子信息
        private string GetInfoText(TableInfo tableInfo)
        {
            string info = tableInfo.tableStringInfo.money_text;
            return info;
        }

        //設定桌子信息Amount;
        private string GetInfoAmountText(TableInfo tableInfo)
        {
            string infoAmount = tableInfo.tableStringInfo.text;
            return infoAmount;
        }

        //檢查是否可報名
        private int SignUpType(TableInfo tableInfo)
        {
            float playerProperty = (float)GameFunc.GetMoney((uint)tableInfo.signUpLimitInfo.coin_type);
            int signUpType = tableInfo.CheckSighUpProperLimit(playerProperty);
            return signUpType;
        }

        private bool IsShowIcon(TableInfo tableInfo)
        {
            RaceData raceData = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            // The race icon marks tables whose design group id equals the current race's table
            // group.
            if(raceData.RaceTableGroupId == raceData.RaceTableGroupDesignData((int)tableInfo.id).group_id)
            {
                return true;
            }
            return false;
        }

        private int GetTableBaseScore(TableInfo tableInfo)
        {
            RaceData raceData = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            int tableScore = raceData.RaceTableGroupDesignData((int)tableInfo.id).table_base_score;
            return tableScore;
        }

        //按鈕事件
        private void BtnOnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Only the banner button triggers a scene switch; the click sound plays for any
            // object.
            if (obj == _bannerBtn.gameObject)
            {
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("race", false);
            }
        }

        //桌子清單 Item 的點擊事件
        private void TableItemOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            for (int i = 0; i < _gridItemTableList.Count; i++)
            {
                // Finds the row whose button was clicked; its index is also the table's index in
                // _tableInfos.
                if (go == _gridItemTableList[i].Btn.gameObject)
                {
                    SignUpForPicking(i);
                    break;
                }
            }
        }

        //點擊Table Item報名(可報名則顯示報名表單，否則顯示充值提示或限制訊息)
        private void SignUpForPicking(int idx)
        {
            TableInfo tableInfo = _tableInfos[idx];

            uint tableId = tableInfo.id;
            // Since tableId is unsigned, this rejects only an id of 0.
            if (tableId <= 0)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "tableId is not correct.");
                return;
            }

            float playerProperty = (float)GameFunc.GetMoney((uint)tableInfo.signUpLimitInfo.coin_type);

            // The limit is checked again at click time with the current money instead of reusing
            // the row's earlier result; code 0 logs an error and stops.
            int signUpType = tableInfo.CheckSighUpProperLimit(playerProperty);
            if (signUpType == 0)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Check Sigh up limit fail.");
                return;
            }

            //可以報名
            if (signUpType == 1)
            {
                // The chosen table is saved as the latest sign-up before the join board opens with
                // that id.
                SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId = tableId;
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.Show(SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId);
            }
            //要求充值
            else if (signUpType == 2)
            {
                // The prompt shows how much is missing; e.g. a lower limit of 1000 with 600 owned
                // formats 400 into string 1102, and its confirm button logs the table id and
                // requests a deposit.
                float lowerProperty = tableInfo.signUpLimitInfo.lower_property;
                float diffrent = lowerProperty - playerProperty;
                string hintStr = string.Format(DefString.GetString(1102), diffrent);
                List<PopupBtnData> btns = new List<PopupBtnData>();
                btns.Add(new PopupBtnData(DefString.GetString(1103), () =>
                {
                    SingletonBase<TracePointer>.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_TABLELIST_SHOW_DEPOSIT, tableId.ToString());
                    SingletonBase<DepositManager>.Instance.RequestDeposit();
                }));
                btns.Add(new PopupBtnData(DefString.Cancel, null));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1102, hintStr, btns, null);
            }
            else if (signUpType == 3)
            {
                // Code 3 reports the table's upper property limit through string 1104.
                int upperProperty = tableInfo.signUpLimitInfo.upper_property;
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1104, string.Format(DefString.GetString(1104), upperProperty));
            }
        }
    }
}
