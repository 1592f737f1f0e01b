/*
 * Fills one row of a Slot1 award-record list from the player's platform game data. OnUpdateItem
 * fetches the records for a reward type and orders them newest first. It then either copies the
 * record at the row index into the labels through SetItem, or blanks them through SetEmpty when
 * the index is past the end. Each label setter logs a warning and skips its label when the
 * serialized reference is unset.
 */
using System;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;

namespace Game.Gui.Component
{
    public class GridItemSlot1AwardRecord : MonoBehaviour
    {
        #region 子物件
        [SerializeField]
        private UILabel _machineIdLabel;
        [SerializeField]
        private UILabel _moneyLabel;
        [SerializeField]
        private UILabel _betLabel;
        [SerializeField]
        private UILabel _nickNameLabel;
        [SerializeField]
        private UILabel _timestampLabel;
        #endregion

        /// <summary>
        /// Record shown by this row. OnUpdateItem replaces it only when it finds a record at its
        /// index, so SetEmpty leaves the previous one here.
        /// </summary>
        private Project.Player.slot1_award_record_data data;

        public void OnUpdateItem(int idx, int rewardType)
        {
            var list = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().GetAwardRecordList(rewardType);
            // Sorts by timestamp descending so that index 0 is the newest record: timestamps 100,
            // 300, 200 become 300, 200, 100.
            list.Sort((x, y) =>
            {
                return y.timestamp.CompareTo(x.timestamp);
            });

            // Rows beyond the record count, such as row 5 of a 3-record list, are shown blank
            // rather than indexing past the list.
            if (idx < list.Count)
            {
                data = list[idx];
                SetItem();
            }
            else
            {
                SetEmpty();
            }
        }

        private void SetEmpty()
        {
            OnUpdateMachineIDLabel(0);
            OnUpdateMoneyLabel(0);
            OnUpdateBetLabel(0);
            OnUpdateNickNameLabel(string.Empty);
            OnUpdateTimestampLabel(0);
        }

        private void SetItem()
        {
            OnUpdateMachineIDLabel(data.machineID);
            OnUpdateMoneyLabel(data.money);
            OnUpdateBetLabel(data.totalBet);
            OnUpdateNickNameLabel(data.nickname);
            OnUpdateTimestampLabel(data.timestamp);
        }

        private void OnUpdateMachineIDLabel(int id)
        {
            if (_machineIdLabel == null)
            {
                TitanUtil.Log.Warn("_machineIdLabel is null.");
                return;
            }

            // Zero-pads to at least three digits: 7 becomes "007", while 1234 stays "1234".
            _machineIdLabel.text = id.ToString("000");
        }

        private void OnUpdateMoneyLabel(long money)
        {
            if (_moneyLabel == null)
            {
                TitanUtil.Log.Warn("_moneyLabel is null.");
                return;
            }

            _moneyLabel.text = money.ToString();
        }

        private void OnUpdateBetLabel(int bet)
        {
            if (_betLabel == null)
            {
                TitanUtil.Log.Warn("_moneyLabel is null.");
                return;
            }

            // A bet of zero is shown as an empty label, so the zero that SetEmpty passes blanks
            // this field.
            if (bet == 0)
            {
                _betLabel.text = string.Empty;
            }
            else
            {
                _betLabel.text = bet.ToString();
            }
        }

        private void OnUpdateNickNameLabel(string nickName)
        {
            if (_nickNameLabel == null)
            {
                TitanUtil.Log.Warn("_nickNameLabel is null.");
                return;
            }

            _nickNameLabel.text = nickName;
        }

        private void OnUpdateTimestampLabel(int timestamp)
        {
            if (_timestampLabel == null)
            {
                TitanUtil.Log.Warn("_timestampLabel is null.");
                return;
            }

            // Shows only the time-of-day part of the converted timestamp, in the current culture's
            // long time pattern. An empty row passes 0 through this same path.
            var datetime = GameTime.instance.UnixTimeStampToDateTime(timestamp).ToLongTimeString();
            _timestampLabel.text = datetime;
        }
    }
}
