/*
 * Shows the statistics panel for one Slot1 machine: jackpot and bonus counts, win rate, an
 * occupancy icon, a decorated machine-id label and an enter button. OnUpdateItem maps grid index
 * idx to machine id idx + 1 and subscribes once to machine-data update events. It then draws
 * either the empty layout or the machine's data. The enter button is enabled and wired only for a
 * free machine, and a click may first ask the player to confirm leaving a kept machine before
 * SignIn passes a JSON payload to a Lua scene method. OnDisable drops the subscription, and the
 * next OnUpdateItem restores it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;
using Newtonsoft.Json;

namespace Game.Gui.Component
{
    public class GridItemSlot1MachineInfo : MonoBehaviour
    {
        /// <summary>
        /// Sprite names for the filled icon when a machine is kept or occupied. A free machine
        /// instead shows the separate empty icon.
        /// </summary>
        private const string ICON_STATE_RESERVE = "icon_retention";
        private const string ICON_STATE_PLAY = "someone";

        #region 子物件
        [SerializeField]
        private UILabel _jp1CountLabel;
        [SerializeField]
        private UILabel _jp2CountLabel;
        [SerializeField]
        private UILabel _bonusCountLabel;
        [SerializeField]
        private UILabel _winRateLabel;
        [SerializeField]
        private UILabel _machineIdLabel;
        [SerializeField]
        private UISprite _iconFill;
        [SerializeField]
        private UISprite _iconEmpty;
        [SerializeField]
        private UIButton _enterBtn;
        #endregion

        /// <summary>
        /// One-based machine id (idx + 1), used for the data lookup, the id label, sign-in and
        /// matching update events.
        /// </summary>
        private int _machineID;
        /// <summary>
        /// Null when the player data has no entry for this machine. OnUpdateMachineIdLabel reads it
        /// to pick the label's letter prefix.
        /// </summary>
        private slot1_machine_data data;

        public void OnUpdateItem(int idx)
        {
            _machineID = idx + 1;
            data = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().GetMachineData(_machineID);
            // Subscribes before drawing. The HasListener check stops repeated refreshes, including
            // those triggered by the event itself, from stacking duplicate handlers.
            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.HasListener(Slot1Event.UPDATE_MACHINE_DATA, OnUpdateData))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.AddListener(Slot1Event.UPDATE_MACHINE_DATA, OnUpdateData);
            }
            if (data == null)
            {
                SetEmpty();
            }
            else
            {
                SetItem();
            }
        }

        private void SetEmpty()
        {
            OnUpdateJp1Label(0);
            OnUpdateJp2Label(0);
            OnUpdateBonusLabel(0);
            OnUpdateWinRateLabel(0);
            OnUpdateIcon(1);
            // An empty slot gets no handler and a disabled button, so a handler left from an
            // earlier SetItem cannot fire.
            _enterBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            _enterBtn.isEnabled = false;
            OnUpdateMachineIdLabel(_machineID);
        }

        private void SetItem()
        {
            OnUpdateJp1Label(data.jp1Count);
            OnUpdateJp2Label(data.jp2Count);
            OnUpdateBonusLabel(data.bonusCount);
            OnUpdateWinRateLabel(data.winRate);
            OnUpdateIcon(data.state);
            OnUpdateMachineIdLabel(_machineID);
            // Only a free machine can be entered from this panel. Playing or kept machines get a
            // disabled button with its handler cleared.
            if (data.state == (int)machine_state.MACHINE_STATE_FREE)
            {
                _enterBtn.isEnabled = true;
                _enterBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnEnterClick;
            }
            else
            {
                _enterBtn.isEnabled = false;
                _enterBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        private void SignIn(int machineNo)
        {
            var paramsMap = new Dictionary<string, object>();
            paramsMap.Add("sign_in_type", (int)position_type.POS_TYPE_MACHINE);
            paramsMap.Add("machine_no", machineNo);
            string paramsString = JsonConvert.SerializeObject(paramsMap);
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "enter_game", paramsString);
        }

        private void OnBtnEnterClick(GameObject go)
        {
            // If a kept machine elsewhere is still within its end time by adjusted game time, the
            // player must confirm the switch. The popup text is formatted with the kept machine's
            // id, and its confirm button signs in. Otherwise, including when this panel shows the
            // kept machine itself, sign-in happens immediately.
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.endTime > GameTime.instance.GetAdjustTime() &&
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.machineID != _machineID)
            {
                List<PopupBtnData> btnList = new List<PopupBtnData>();
                btnList.Add(new PopupBtnData(DefString.Confirm, () =>
                    {
                        SignIn(_machineID);
                    }));
                btnList.Add(new PopupBtnData(DefString.Cancel));
                QueryData query = new QueryData();
                query.SetBtn(btnList);
                query.SetContent(string.Format(DefString.GetString((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM), SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().KeepingData.machineID));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId((int)slot_zenrotor.STR_CHANGE_MACHINE_CONFIRM, query);
            }
            else
            {
                SignIn(_machineID);
            }            
        }

        private void OnUpdateMachineIdLabel(int id)
        {
            if (_machineIdLabel == null)
            {
                TitanUtil.Log.Warn("_machineIdLabel is null.");
                return;
            }
            // With no machine data the keeping state is used, so an empty slot's id gets the "b"
            // prefix.
            int state = data == null ? (int)machine_state.MACHINE_STATE_KEEPING : data.state;
            string strIdx = id.ToString("000");
            // Inserts the state letter before each digit. The loop count is fixed at the original
            // length, and each earlier insertion shifts digit i to position i * 2. For free
            // machine 7, "007" becomes "p007", then "p0p07", then "p0p0p7". States other than the
            // three listed leave the plain digits.
            for (int i = 0, count = strIdx.Length; i < count; i++)
            {
                if (state == (int)machine_state.MACHINE_STATE_FREE)
                {
                    strIdx = strIdx.Insert(i * 2, "p");
                }
                else if (state == (int)machine_state.MACHINE_STATE_PLAYING)
                {
                    strIdx = strIdx.Insert(i * 2, "o");
                }
                else if (state == (int)machine_state.MACHINE_STATE_KEEPING)
                {
                    strIdx = strIdx.Insert(i * 2, "b");
                }
            }
            _machineIdLabel.text = strIdx;
        }

        private void OnUpdateJp1Label(int count)
        {
            if (_jp1CountLabel == null)
            {
                TitanUtil.Log.Warn("_jp1CountLabel is null.");
                return;
            }

            _jp1CountLabel.text = count.ToString();
        }

        private void OnUpdateJp2Label(int count)
        {
            if (_jp2CountLabel == null)
            {
                TitanUtil.Log.Warn("_jp2CountLabel is null.");
                return;
            }

            _jp2CountLabel.text = count.ToString();
        }

        private void OnUpdateBonusLabel(int count)
        {
            if (_bonusCountLabel == null)
            {
                TitanUtil.Log.Warn("_bonusCountLabel is null.");
                return;
            }

            _bonusCountLabel.text = count.ToString();
        }

        private void OnUpdateWinRateLabel(int rate)
        {
            if (_winRateLabel == null)
            {
                TitanUtil.Log.Warn("_winRateLabel is null.");
                return;
            }

            // Appends a percent sign to the raw integer, so 45 shows as "45%".
            _winRateLabel.text = string.Format("{0}%",rate);
        }

        private void OnUpdateIcon(int state)
        {
            if (_iconFill == null || _iconEmpty == null)
            {
                TitanUtil.Log.Warn("_iconFill or _iconEmpty is null.");
                return;
            }
            // A free machine shows only the empty icon, while playing and keeping show the filled
            // icon with their own sprite name. Any other state value leaves both icons as they
            // were.
            switch (state)
            {
                case (int) machine_state.MACHINE_STATE_FREE:
                    _iconEmpty.gameObject.SetActive(true);
                    _iconFill.gameObject.SetActive(false);
                    break;
                case (int)machine_state.MACHINE_STATE_PLAYING:
                    _iconEmpty.gameObject.SetActive(false);
                    _iconFill.gameObject.SetActive(true);
                    _iconFill.spriteName = ICON_STATE_PLAY;
                    break;
                case (int)machine_state.MACHINE_STATE_KEEPING:
                    _iconEmpty.gameObject.SetActive(false);
                    _iconFill.gameObject.SetActive(true);
                    _iconFill.spriteName = ICON_STATE_RESERVE;
                    break;
            }
        }

        private void OnUpdateData(Slot1Event e)
        {
            // The event parameter holds the updated machine id. Only this panel's machine triggers
            // a redraw, through its zero-based index.
            int updateMachineId = (int)e.paramsList[(int)Slot1Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index];
            if (_machineID == updateMachineId)
            {
                OnUpdateItem(updateMachineId - 1);
            }
        }

        private void OnDisable()
        {
            // Unsubscribes whenever the panel is disabled. OnUpdateItem subscribes again the next
            // time the panel is refreshed.
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().Event.RemoveListener(Slot1Event.UPDATE_MACHINE_DATA, OnUpdateData);
        }
    }
}
