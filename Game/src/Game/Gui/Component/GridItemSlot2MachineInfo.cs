/*
 * Fills one cell of a slot-machine list with a machine's two jackpot counts, win rate, state icon
 * and three-digit number, and routes a press of the enter button by the machine's state.
 * OnUpdateItem is the entry point. It looks the machine up in the shared Slot2Data machine list,
 * registers OnUpdateData on that data's UPDATE_MACHINE_INFO event, then calls SetItem or SetEmpty.
 * When that event fires for this cell's id, OnUpdateData re-runs OnUpdateItem, so the cell
 * refreshes itself until OnDisable removes the listener. A press goes through OnBtnEnterClick to
 * the empty, keeping or playing handler, which either shows a message box or sends a sign-in
 * request through HLUA.CallMethod.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;
using Newtonsoft.Json;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridItemSlot2MachineInfo : MonoBehaviour
    {
        /// <summary>
        /// Sprite names that OnUpdateIcon puts on _iconFill for the KEEPING and PLAYING states.
        /// </summary>
        private const string ICON_STATE_RESERVE = "t_save";
        private const string ICON_STATE_PLAY = "t_use";

        [SerializeField]
        private UILabel _jp1CountLabel;
        [SerializeField]
        private UILabel _jp2CountLabel;
        [SerializeField]
        private UILabel _winRateLabel;
        [SerializeField]
        private UISprite[] _machineIdSprite;
        [SerializeField]
        private UISprite _iconFill;
        [SerializeField]
        private GameObject _iconEmpty;
        [SerializeField]
        private UIButton _enterBtn;
        /// <summary>
        /// Shown or hidden by setting its alpha, not by deactivating it, so its layout stays in
        /// place.
        /// </summary>
        [SerializeField]
        private UISprite _selectdSprite;

        /// <summary>
        /// Set on every OnUpdateItem call; OnUpdateData compares incoming event ids against it.
        /// </summary>
        private int                                 _machineId;
        private Slot2Data                           _slotData;
        /// <summary>
        /// Null when the id is missing from MachineList; the cell then shows the empty layout and
        /// has no click handler.
        /// </summary>
        private Slot2Data.MachineData               _machineData;

        /// <summary>
        /// Must run before the cell reacts to data events, because it both reads the machine and
        /// subscribes this cell to refresh events.
        /// </summary>
        public void OnUpdateItem(int machineId)
        {
            _machineId  = machineId;
            _slotData   = PlayerData.Instance.GetPlatformGameData<Slot2Data>();
            _machineData = _slotData.MachineList.ContainsKey(machineId) ? _slotData.MachineList[machineId] : null;

            // The HasListener check stops repeated calls, including re-entry from OnUpdateData,
            // from adding duplicate subscriptions.
            if (!PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.HasListener((int)Slot2Data.Slot2GameEvent.UPDATE_MACHINE_INFO, OnUpdateData))
            {
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.AddListener((int)Slot2Data.Slot2GameEvent.UPDATE_MACHINE_INFO, OnUpdateData);
            }
            
            if (_machineData != null)
            {
                SetItem();
            }
            else
            {
                SetEmpty();
            }
        }

        /// <summary>
        /// Used when the machine is not in the list: every value is zero and the icon shows the
        /// EMPTY state.
        /// </summary>
        private void SetEmpty()
        {
            OnUpdateJp1Label(0);
            OnUpdateJp2Label(0);
            OnUpdateWinRateLabel(0);
            OnUpdateIcon((int)Slot2Data.MachineState.EMPTY);
            ShowSelectdSprite();
            // Clearing the handler is required because OnBtnEnterClick reads _machineData.State,
            // which is null in this case.
            _enterBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            OnUpdateMachineId(_machineId);
        }

        private void HideSelectdSprite()
        {
            _selectdSprite.alpha = 0;
        }

        private void ShowSelectdSprite()
        {
            _selectdSprite.alpha = 255f;
        }

        private void SetItem()
        {
            OnUpdateJp1Label(_machineData.Jp1Count);
            OnUpdateJp2Label(_machineData.Jp2Count);
            OnUpdateWinRateLabel(_machineData.WinRate);
            OnUpdateIcon(_machineData.State);
            OnUpdateMachineId(_machineId);

            //機台狀態
            Slot2Data.KeepingMachineData keepingData = PlayerData.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine;
            // Compares only the id; whether the keep time has run out is checked later, at click
            // time.
            bool isKeeping = keepingData.MachineID == _machineId;
            // The highlight shows for empty machines and for the machine the player keeps, and is
            // hidden for every other machine.
            if (_machineData.State == (int)Slot2Data.MachineState.EMPTY || isKeeping)
            {
                ShowSelectdSprite();
            }
            else
            {
                HideSelectdSprite();
            }

            // Reassigned on each refresh so a cell that was shown empty becomes clickable again.
            _enterBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnEnterClick;
        }

        /// <summary>
        /// Serializes the two parameters to JSON, for example machine 7 gives
        /// {"sign_in_type":&lt;MACHINE_NO value&gt;,"machine_no":7}, and passes that string as the
        /// only argument of enter_game.
        /// </summary>
        private void SignIn(int machineNo)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sign_in_type", (int)Slot2Data.SignInType.MACHINE_NO);
            parameters.Add("machine_no", machineNo);
            string data = JsonConvert.SerializeObject(parameters);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", new object[] { data });
        }

        private void ClickEmptyMachine()
        {
            Slot2Data.KeepingMachineData keepingData = PlayerData.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine;
            // A keep counts as active only while its EndTime is later than the adjusted game time.
            bool hasKeepingMachine = keepingData.EndTime > GameTime.instance.GetAdjustTime();

            // With an active keep on another machine, the player must confirm first. The kept
            // machine's id is formatted into string 3049, Confirm signs in and Cancel has no
            // callback.
            if (hasKeepingMachine)
            {
                List<PopupBtnData> popupBtnData = new List<PopupBtnData>();
                // The lambda reads _machineId when it runs, so it uses whatever id the cell holds
                // when Confirm is pressed.
                popupBtnData.Add(new PopupBtnData(DefString.Confirm, () => { SignIn(_machineId); }));
                popupBtnData.Add(new PopupBtnData(DefString.Cancel));

                QueryData queryData = new QueryData();
                queryData.SetBtn(popupBtnData);
                queryData.SetContent(string.Format(DefString.GetString(3049), keepingData.MachineID));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3049, queryData);
            }
            else
            {
                SignIn(_machineId);
            }
        }

        /// <summary>
        /// 保留機台
        /// </summary>
        private void ClickReserveMachine()
        {
            Slot2Data.KeepingMachineData keepingData = PlayerData.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine;
            bool hasKeepingMachine = keepingData.EndTime > GameTime.instance.GetAdjustTime();
            bool isKeeping = keepingData.MachineID == _machineId;

            // Only the player's own, unexpired keep lets them enter a KEEPING machine; every other
            // case shows message 3056.
            if (hasKeepingMachine && isKeeping)
            {
                SignIn(_machineId);
            }
            else
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3056));
            }
        }

        /// <summary>
        /// 玩家機台
        /// </summary>
        private static void ClickPlayMachine()
        {
            // Machines in use never allow entry; pressing one only shows message 3057.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3057));
        }

        private void OnBtnEnterClick(GameObject go)
        {
            // Reached only after SetItem has set the handler, so _machineData is not null here.
            switch (_machineData.State)
            {
                case (int)Slot2Data.MachineState.EMPTY:
                    ClickEmptyMachine();
                    break;

                case (int)Slot2Data.MachineState.KEEPING:
                    ClickReserveMachine();
                    break;

                case (int)Slot2Data.MachineState.PLAYING:
                    ClickPlayMachine();
                    break;

                default:
                    Log.Error("unknown machine state:{0}", _machineData.State);
                    break;
            }
        }

        //
        // UI
        //
        private void OnUpdateMachineId(int id)
        {
            if (null == _machineIdSprite)
            {
                Log.Warn("_machineIdLabel is null.");
                return;
            }

            // "{0:000}" pads to three digits. For example, id 7 gives "007", so the sprites become
            // t_num0, t_num0 and t_num7.
            string strId = string.Format("{0:000}", id);
            char[] idChars = strId.ToCharArray();
            for (int i = 0; i < idChars.Length; ++i)
            {
                _machineIdSprite[i].spriteName = string.Format("t_num{0}", idChars[i]);
            }
        }

        private void OnUpdateJp1Label(int count)
        {
            if (null == _jp1CountLabel)
            {
                Log.Warn("_jp1CountLabel is null.");
                return;
            }

            _jp1CountLabel.text = count.ToString();
        }

        private void OnUpdateJp2Label(int count)
        {
            if (null == _jp2CountLabel)
            {
                Log.Warn("_jp2CountLabel is null.");
                return;
            }

            _jp2CountLabel.text = count.ToString();
        }

        private void OnUpdateWinRateLabel(int rate)
        {
            if (null == _winRateLabel)
            {
                Log.Warn("_winRateLabel is null.");
                return;
            }

            // For example, a rate of 85 is shown as "85%".
            _winRateLabel.text = string.Format("{0}%", rate);
        }

        private void OnUpdateIcon(int state)
        {
            if (null == _iconFill || null == _iconEmpty)
            {
                Log.Warn("_iconFill or _iconEmpty is null.");
                return;
            }

            // Any state value outside these three cases leaves both icons as they were.
            switch ((Slot2Data.MachineState)state)
            {
                case Slot2Data.MachineState.EMPTY:
                    _iconEmpty.gameObject.SetActive(true);
                    _iconFill.gameObject.SetActive(false);
                    break;

                case Slot2Data.MachineState.PLAYING:
                    _iconEmpty.gameObject.SetActive(false);
                    _iconFill.gameObject.SetActive(true);
                    _iconFill.spriteName = ICON_STATE_PLAY;
                    break;

                case Slot2Data.MachineState.KEEPING:
                    _iconEmpty.gameObject.SetActive(false);
                    _iconFill.gameObject.SetActive(true);
                    _iconFill.spriteName = ICON_STATE_RESERVE;
                    break;
            }
        }

        private void OnUpdateData(Slot2Event e)
        {
            // The first event parameter is the machine id; every cell gets every event, and cells
            // for other ids ignore it.
            int machineId = (int)e.paramsList[0];
            if (_machineId == machineId)
            {
                OnUpdateItem(machineId);
            }
        }

        //
        // MONO
        //
        private void OnDisable()
        {
            // Pairs with the registration in OnUpdateItem; a re-enabled cell subscribes again on
            // its next OnUpdateItem.
            PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.RemoveListener((int)Slot2Data.Slot2GameEvent.UPDATE_MACHINE_INFO, OnUpdateData);
        }
    }
}
