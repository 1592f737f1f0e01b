/*
 * Drives one machine tile in a Slot1 machine grid, where tile index idx maps to machine id idx + 1
 * in the player's Slot1 data. A missing machine is drawn grey and cannot be clicked. A present one
 * gets a click handler chosen by its state and by whether it is the player's kept machine. The
 * tile redraws itself only for update events that name its own machine id. It registers that
 * listener at most once and removes it on destroy. Entering a machine goes through SignIn, which
 * hands a JSON payload to a Lua scene method.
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
    public class GridItemSlot1Machine : MonoBehaviour
    {
        #region 子物件
        [SerializeField]
        private UISprite _machineSprite;
        [SerializeField]
        private UISprite _keepingSprite;
        [SerializeField]
        private UISprite _personSprite;
        [SerializeField]
        private UILabel _numberLabel;
        [SerializeField]
        private UILabel _nickNameLabel;
        [SerializeField]
        private UILabel _keepingTimeLabel;
        #endregion
        /// <summary>
        /// One-based machine id for this tile. OnUpdateItem sets it from the grid index, and
        /// OnDataUpdate compares event payloads against it.
        /// </summary>
        public int machine_id;
        /// <summary>
        /// Last machine data found for this tile. SetEmpty does not clear it, and the
        /// occupied-machine click handler reads its state at click time.
        /// </summary>
        private slot1_machine_data _data;
        private Slot1Data _dataBase;

        public void OnUpdateItem(int idx)
        {
            _dataBase = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>();
            machine_id = idx + 1;
            var data = _dataBase.GetMachineData(machine_id);
            if (data == null)
            {
                SetEmpty();
            }
            else
            {
                _data = data;
                SetMachine();
            }

            // OnUpdateItem runs again on every matching update event, so the HasListener check
            // keeps the handler from being registered more than once.
            if (!_dataBase.Event.HasListener(Slot1Event.UPDATE_MACHINE_DATA, OnDataUpdate))
            {
                _dataBase.Event.AddListener(Slot1Event.UPDATE_MACHINE_DATA, OnDataUpdate);
            }
        }

        private void OnDestroy()
        {
            // Looks the data object up again instead of using the cached field, then unsubscribes
            // so the destroyed tile no longer receives update events.
            _dataBase = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>();
            _dataBase.Event.RemoveListener(Slot1Event.UPDATE_MACHINE_DATA, OnDataUpdate);
        }

        private void SetEmpty()
        {
            UpdateMachineSprite(true);
            UpdateKeepingSprite(false);
            UpdatePersonSprite(false);
            UpdateNumberLabel(machine_id);
            UpdateNickNameLabel(string.Format(DefString.GetString((int)slot_zenrotor.STR_WAITING)));
            UpdateKeepingTimeLabel(0);
            // Clears any click handler left from an earlier SetMachine, so tapping an empty tile
            // does nothing.
            gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
        }

        private void SignIn(int machineNo)
        {
            // Serialises to a JSON object holding the machine position type and the machine
            // number, for example machine_no 5. The result is passed to the Lua enter_game method
            // of PlayerScene.
            var paramsMap = new Dictionary<string, object>();
            paramsMap.Add("sign_in_type", (int)position_type.POS_TYPE_MACHINE);
            paramsMap.Add("machine_no", machineNo);
            string paramsString = JsonConvert.SerializeObject(paramsMap);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", paramsString);
        }

        private void SetMachine()
        {
            // A free machine may be entered. If the player still holds a kept machine elsewhere,
            // they are first asked to confirm the switch.
            if (_data.state == (int)machine_state.MACHINE_STATE_FREE)
            {
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    // A keep counts as active while its end time is later than the adjusted game
                    // time. With endTime 1000, adjusted time 900 and kept machine 3, tapping free
                    // machine 5 opens the confirm popup. The popup message is formatted with
                    // machine 3.
                    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime() &&
                        SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.machineID != machine_id)
                    {
                        List<PopupBtnData> btnList = new List<PopupBtnData>();
                        btnList.Add(new PopupBtnData(DefString.Confirm, () =>
                        {
                            SignIn(machine_id);
                        }));
                        btnList.Add(new PopupBtnData(DefString.Cancel));
                        QueryData query = new QueryData();
                        query.SetBtn(btnList);
                        query.SetContent(string.Format(DefString.GetString((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM), SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.machineID));
                        SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM, query);
                    }
                    else
                    {
                        SignIn(machine_id);
                    }
                };
            }
            else if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.machineID == machine_id)
            {
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    SignIn(machine_id);
                };
            }
            else
            {
                // Any other occupied machine only shows an information popup with a single confirm
                // button, and no sign-in happens.
                gameObject.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    List<PopupBtnData> btnList = new List<PopupBtnData>();
                    btnList.Add(new PopupBtnData(DefString.Confirm));
                    QueryData query = new QueryData();
                    query.SetBtn(btnList);
                    // Defaults to the playing message id. The keeping state overrides it, and any
                    // other state keeps the default id without setting content.
                    int strLogID = (int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT;
                    if (_data.state == (int)machine_state.MACHINE_STATE_PLAYING)
                    {
                        strLogID = (int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT;
                        query.SetContent(DefString.GetString((int)slot_zenrotor.STR_ENTER_PLAYING_CONTENT));
                    }
                    else if (_data.state == (int)machine_state.MACHINE_STATE_KEEPING)
                    {
                        strLogID = (int)slot_zenrotor.STR_ENTER_KEEPING_CONTENT;
                        query.SetContent(DefString.GetString((int)slot_zenrotor.STR_ENTER_KEEPING_CONTENT));
                    }
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(strLogID, query);
                };
            }

            // Tile art follows the state: the keeping icon shows only for kept machines, and the
            // person icon shows for every non-free state.
            UpdateMachineSprite(false);
            UpdateKeepingSprite(_data.state == (int)machine_state.MACHINE_STATE_KEEPING);
            UpdatePersonSprite(_data.state != (int)machine_state.MACHINE_STATE_FREE);
            UpdateNumberLabel(_data.id);
            UpdateNickNameLabel(_data.nickName);
            UpdateKeepingTimeLabel(0);
        }

        private void OnDataUpdate(Slot1Event e)
        {
            // The event parameter at the machine-data index carries the updated machine id. Only
            // the tile with that id refreshes, converting the id back to a zero-based index
            // (machine 5 becomes index 4).
            int updateMachineId = Convert.ToInt32(e.paramsList[(int)Slot1Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index]);
            if (machine_id == updateMachineId)
            {
                int idx = updateMachineId - 1;
                OnUpdateItem(idx);
            }
        }

        private void UpdateMachineSprite(bool empty)
        {
            if (_machineSprite == null)
            {
                return;
            }

            _machineSprite.color = empty ? Color.gray : Color.white;
        }

        private void UpdateKeepingSprite(bool isKeeping)
        {
            if (_keepingSprite == null)
            {
                return;
            }

            _keepingSprite.gameObject.SetActive(isKeeping);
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

        private void UpdateKeepingTimeLabel(int time)
        {
            if (_keepingTimeLabel == null)
            {
                return;
            }

            _keepingTimeLabel.gameObject.SetActive(false);
        }
    }
}
