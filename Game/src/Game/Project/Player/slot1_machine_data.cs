/*
 * Plain field containers for slot machine data: a machine's state as the server sends it, award
 * records, a kept machine with its end time, scatter tallies, the machine being played, and
 * tickets. Each constructor resets its fields to zero or an empty string, so a new object never
 * holds a null nickname.
 */
using Game.Core.Common;

namespace Game.Project.Player
{
    /// <summary>
    /// 机台数据
    /// </summary>
    public class slot1_machine_data
    {
        #region state
        /// <summary>
        /// A freshly constructed machine has state 0, which matches none of these three values
        /// until server data is written.
        /// </summary>
        public const int machine_state_empty = 1;  //没人
        public const int machine_state_play = 2;  //使用中
        public const int machine_state_reserve = 3;  //有预约
        #endregion

        /// <summary>
        /// 服务器下发的机台数据
        /// id 机台id
        /// nickName 玩家昵称
        /// bonusCount 获得bonus次数
        /// winRate 中奖率
        /// jp1Count jp1 获奖次数
        /// jp2Count jp2 获奖次数
        /// state 机台状态
        /// </summary>
        public int id;
        public string nickName;
        public int bonusCount;
        public int winRate;
        public int jp1Count;
        public int jp2Count;
        public int state;

        public slot1_machine_data()
        {
            id = 0;
            nickName = string.Empty;
            bonusCount = 0;
            winRate = 0;
            jp1Count = 0;
            jp2Count = 0;
            state = 0;
        }
    }

    public class slot1_award_record_data
    {
        public const int award_record_type_jp1 = 1;
        public const int award_record_type_jp2 = 2;
        public const int award_record_type_self = 3;

        public string nickname;
        public int machineID;
        public int totalBet;
        /// <summary>
        /// money is a long while totalBet is an int, so only the won amount gets the wider range.
        /// </summary>
        public long money;
        public int timestamp;

        public slot1_award_record_data()
        {
            nickname = string.Empty;
            machineID = 0;
            totalBet = 0;
            money = 0;
            timestamp = 0;
        }
    }

    public class slot1_keeping_data
    {
        public int machineID;
        public long endTime;

        public slot1_keeping_data()
        {
            machineID = 0;
            endTime = 0;
        }
    }

    public class slot1_scatter_data
    {
        public int bet;
        public int count;
        public long winMoney;

        public slot1_scatter_data()
        {
            bet = 0;
            count = 0;
            winMoney = 0;
        }
    }

    public class slot1_playing_machine_data
    {
        public int jp1Count;
        public int jp2Count;
        public int bounsCount;
        public int winRate;
        public int sysKeepTime;
        public int vipKeepTime;
        public int vipLevel;

        public slot1_playing_machine_data()
        {
            jp1Count = 0;
            jp2Count = 0;
            bounsCount = 0;
            winRate = 0;
            sysKeepTime = 0;
            vipKeepTime = 0;
            vipLevel = 0;
        }
    }

    public class ticket_data
    {
        public int itemId;
        public int bet;
        public int betLine;
        public int spinTimes;
        public long winMoney;
        /// <summary>
        /// Computed on each read by calling ItemManager.CreateItemDetail with itemId cast to uint
        /// and 1 as the second argument; nothing is cached here, so repeated reads repeat the call.
        /// </summary>
        public Data.ItemDetail ItemDetail
        {
            get { return Manager.ItemManager.CreateItemDetail((uint)itemId, 1); }
        }

        public ticket_data()
        {
            itemId = 0;
            bet = 0;
            betLine = 0;
            spinTimes = 0;
        }
    }

}
