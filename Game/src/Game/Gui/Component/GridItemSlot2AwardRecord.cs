/*
 * Fills one row of a Slot2 award-record list. OnUpdateItem reads the records for a reward type
 * from the player's Slot2 data, sorts them newest first and shows the record at the row index, or
 * blank values when the index is past the end. The machine id is drawn as one digit sprite per
 * character rather than as text. The other fields go into labels, and each setter skips its widget
 * with a warning when the reference is unset.
 */
using System;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using Game.Project.Player;

namespace Game.Gui.Component
{
    public class GridItemSlot2AwardRecord : MonoBehaviour
    {
        #region 子物件
        /// <summary>
        /// Digit sprites, one per character of the zero-padded machine id. The array needs at least
        /// three entries, and more for ids of 1000 or above.
        /// </summary>
        [SerializeField]
        private UISprite[] _machineIdSprite;

        [SerializeField]
        private UILabel _moneyLabel;

        [SerializeField]
        private UILabel _nickNameLabel;

        [SerializeField]
        private UILabel _betLabel;

        [SerializeField]
        private UILabel _timestampLabel;
        #endregion

        private Slot2Data.AwardRecordData data;

        public void OnUpdateItem(int idx, int rewardType)
        {
            var list = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().GetAwardRecordList(rewardType);
            // Sorts descending by Timestamp, so records at 50, 90, 70 are shown as 90, 70, 50 and
            // index 0 is the newest.
            list.Sort((x, y) =>
            {
                return y.Timestamp.CompareTo(x.Timestamp);
            });

            // Indexes at or beyond the record count draw an empty row.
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
            OnUpdateMachineID(0);
            OnUpdateMoneyLabel(0);
            OnUpdateNickNameLabel(string.Empty);
            OnUpdateBetLabel(0);
            OnUpdateTimestampLabel(0);
        }

        private void SetItem()
        {
            OnUpdateMachineID(data.MachineID);
            OnUpdateMoneyLabel(data.Money);
            OnUpdateNickNameLabel(data.Nickname);
            OnUpdateBetLabel(data.TotalBet);
            OnUpdateTimestampLabel(data.Timestamp);
        }

        private void OnUpdateMachineID(int id)
        {
            if (_machineIdSprite == null)
            {
                TitanUtil.Log.Warn("_machineIdLabel is null.");
                return;
            }
            // Id 42 becomes "042", which sets the sprites to t_num0, t_num4 and t_num2. An empty
            // row passes 0 and shows t_num0 three times.
            string strID = id.ToString("000");
            char[] array = strID.ToCharArray();
            for (int i = 0; i < array.Length; ++i)
            {
                _machineIdSprite[i].spriteName = string.Format("t_num{0}", array[i]);
            }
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

        private void OnUpdateNickNameLabel(string nickName)
        {
            if (_nickNameLabel == null)
            {
                TitanUtil.Log.Warn("_nickNameLabel is null.");
                return;
            }

            _nickNameLabel.text = nickName;
        }

        private void OnUpdateBetLabel(int bet)
        {
            if (_betLabel == null)
            {
                TitanUtil.Log.Warn("_betLabel is null.");
                return;
            }

            // A zero bet leaves the label blank, so the zero that SetEmpty passes clears this
            // field.
            if (bet == 0)
            {
                _betLabel.text = string.Empty;
            }
            else
            {
                _betLabel.text = bet.ToString();
            }
        }

        private void OnUpdateTimestampLabel(int timestamp)
        {
            if (_timestampLabel == null)
            {
                TitanUtil.Log.Warn("_timestampLabel is null.");
                return;
            }

            // Shows only the time-of-day part of the converted timestamp, in the current culture's
            // long time format. Empty rows convert 0 the same way.
            var datetime = GameTime.instance.UnixTimeStampToDateTime(timestamp).ToLongTimeString();
            _timestampLabel.text = datetime;
        }
    }
}
