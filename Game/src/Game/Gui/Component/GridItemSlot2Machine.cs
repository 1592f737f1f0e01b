/*
 * Grid tile for one slot-2 machine: it reads the shared Slot2Data for its machine number, sets the
 * mask, person icon and labels, and installs a click handler chosen by the machine's state and the
 * player's current reservation. The grid calls OnUpdateItem with a zero-based index, which
 * subscribes the tile to UPDATE_MACHINE_DATA. When that event names this tile's machine,
 * OnDataUpdate runs the same refresh again. OnDestroy removes the subscription. The free-machine
 * handler reads the reservation when tapped, while the choice between branches is made at refresh
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Newtonsoft.Json;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;

namespace Game.Gui.Component
{
    /// <summary>
    /// One tile in the slot-2 machine grid; same tap rules as the slot-1 tile but with a keeping
    /// mask.
    /// </summary>
    public class GridItemSlot2Machine : MonoBehaviour
    {
        #region 子物件
        [SerializeField]
        private UISprite _personSprite;

        [SerializeField]
        private UILabel _numberLabel;

        [SerializeField]
        private UILabel _nickNameLabel;

        [SerializeField]
        private GameObject _keepingMask;
        #endregion

        /// <summary>
        /// One-based machine number, set only in OnUpdateItem; it is the key for the lookup, the
        /// event filter and the SignIn argument.
        /// </summary>
        public int _machineId;
        private Slot2Data _slotData;
        /// <summary>
        /// Null while the tile is empty. The busy-machine popup reads its State when tapped, so a
        /// later refresh changes which message appears.
        /// </summary>
        private Slot2Data.MachineData _machineData;

        public void OnUpdateItem(int idx)
        {
            _slotData = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>();
            _machineId = idx + 1;
            // Missing keys are treated as having no data, so the tile shows as waiting.
            _machineData = _slotData.MachineList.ContainsKey(_machineId) ? _slotData.MachineList[_machineId] : null;
            if (_machineData == null)
            {
                SetEmpty();
            }
            else
            {
                SetMachine();
            }

            // Guarded so that repeated refreshes don't stack handlers.
            if (!_slotData.Event.HasListener(Slot2Event.UPDATE_MACHINE_DATA, OnDataUpdate))
            {
                // Subscribing after the first draw means the tile reacts only to changes made
                // after it was shown.
                _slotData.Event.AddListener(Slot2Event.UPDATE_MACHINE_DATA, OnDataUpdate);
            }
        }

        /// <summary>
        /// Re-fetches the data object because the cached field is only set once OnUpdateItem has
        /// run.
        /// </summary>
        private void OnDestroy()
        {
            _slotData = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>();
            _slotData.Event.RemoveListener(Slot2Event.UPDATE_MACHINE_DATA, OnDataUpdate);
        }

        /// <summary>
        /// Clearing onClick matters when a tile goes from occupied to empty, so the old handler
        /// from SetMachine stops firing.
        /// </summary>
        private void SetEmpty()
        {
            UpdateKeepingMask(false);
            UpdatePersonSprite(false);
            UpdateNumberLabel(_machineId);
            UpdateNickNameLabel(string.Format(DefString.GetString((int)slot_zenrotor.STR_WAITING)));
            gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
        }

        /// <summary>
        /// For machine 7, the Lua enter_game call gets a JSON object with sign_in_type set to the
        /// machine position type and machine_no set to 7.
        /// </summary>
        private void SignIn(int machineNo)
        {
            var paramsMap = new Dictionary<string, object>();
            paramsMap.Add("sign_in_type", (int)position_type.POS_TYPE_MACHINE);
            paramsMap.Add("machine_no", machineNo);
            string paramsString = JsonConvert.SerializeObject(paramsMap);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", paramsString);
        }

        private void SetMachine()
        {
            // A free machine prompts first only while another machine's reservation has not yet
            // expired.
            if (_machineData.State == (int)machine_state.MACHINE_STATE_FREE)
            {
                // The closure looks up the reservation only when tapped, so one that expires after
                // the refresh no longer triggers the prompt.
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    // Example: a reservation on machine 3 that ends after the adjusted time makes
                    // a tap on machine 5 prompt. A tap on machine 3, or any tap once it has
                    // expired, signs in at once.
                    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot2Data>().KeepingMachine.EndTime > GameTime.instance.GetAdjustTime() &&
                        SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot2Data>().KeepingMachine.MachineID != _machineId)
                    {
                        List<PopupBtnData> btnList = new List<PopupBtnData>();
                        // Confirm signs in to this tile's machine. Cancel has no action, so
                        // nothing changes.
                        btnList.Add(new PopupBtnData(DefString.Confirm, () =>
                        {
                            SignIn(_machineId);
                        }));
                        btnList.Add(new PopupBtnData(DefString.Cancel));
                        QueryData query = new QueryData();
                        query.SetBtn(btnList);
                        // The format argument is the reserved machine's number, not this tile's.
                        query.SetContent(string.Format(DefString.GetString((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM), SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot2Data>().KeepingMachine.MachineID));
                        SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM, query);
                    }
                    else
                    {
                        SignIn(_machineId);
                    }
                };
            }
            else if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().KeepingMachine.MachineID == _machineId)
            {
                // The player's own reserved machine is entered directly whatever its state. This
                // branch is picked at refresh, so it depends on the reservation data at that
                // moment.
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    SignIn(_machineId);
                };
            }
            else
            {
                // Busy machines reserved by others or in play never call SignIn. The popup only
                // informs.
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    List<PopupBtnData> btnList = new List<PopupBtnData>();
                    btnList.Add(new PopupBtnData(DefString.Confirm));
                    QueryData query = new QueryData();
                    query.SetBtn(btnList);
                    // Defaults to the playing message; any other unknown state shows the popup
                    // without content.
                    int strLogID = (int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT;
                    if (_machineData.State == (int)machine_state.MACHINE_STATE_PLAYING)
                    {
                        strLogID = (int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT;
                        query.SetContent(DefString.GetString((int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT));
                    }
                    else if (_machineData.State == (int)machine_state.MACHINE_STATE_KEEPING)
                    {
                        strLogID = (int)slot_zenrotor.STR_ENTER_KEEPING_CONTENT;
                        query.SetContent(DefString.GetString((int)slot_zenrotor.STR_ENTER_KEEPING_CONTENT));
                    }
                    // The log ID sent matches the message chosen above, or the playing ID when
                    // neither state matched.
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(strLogID, query);
                };
            }

            UpdateKeepingMask(_machineData.State == (int)machine_state.MACHINE_STATE_KEEPING);
            // Unlike slot 1, the person icon shows only while someone is playing; a kept machine
            // shows the mask instead.
            UpdatePersonSprite(_machineData.State == (int)machine_state.MACHINE_STATE_PLAYING);
            // The label shows the Id stored in the machine data, while the empty tile uses the
            // tile's own number.
            UpdateNumberLabel(_machineData.Id);
            UpdateNickNameLabel(_machineData.NickName);
        }

        private void OnDataUpdate(Slot2Event e)
        {
            // The event carries the changed machine's number at a fixed index in paramsList.
            int updateMachineId = Convert.ToInt32(e.paramsList[(int)Slot2Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index]);
            // Every tile receives every update. Only the tile whose number matches refreshes.
            if (_machineId == updateMachineId)
            {
                // Converts the one-based ID back to the zero-based grid index.
                int idx = updateMachineId - 1;
                // The re-run finds the listener already registered, so it is not added again.
                OnUpdateItem(idx);
            }
        }

        private void UpdateKeepingMask(bool isKeeping)
        {
            // Each serialized reference is optional. A tile prefab without it just skips that
            // part.
            if (_keepingMask == null)
            {
                return;
            }

            _keepingMask.SetActive(isKeeping);
        }

        private void UpdatePersonSprite(bool isSitting)
        {
            if (_personSprite == null)
            {
                return;
            }

            _personSprite.gameObject.SetActive(isSitting);
        }

        private void UpdateNumberLabel(int idx)
        {
            if (_numberLabel == null)
            {
                return;
            }
            // Pads to three digits: 7 becomes "007", while 1234 stays "1234".
            _numberLabel.text = idx.ToString("000");
        }

        private void UpdateNickNameLabel(string nickName)
        {
            if (_nickNameLabel == null)
            {
                return;
            }
            _nickNameLabel.text = nickName;
        }

    }
}
