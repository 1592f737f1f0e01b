/*
 * Holds one player's seat position, identity, status flags, points and round tallies as settable
 * properties, and derives a round count and a whole-number win percentage from the three tallies.
 */
using System;
namespace Game.Project.Mj
{
    public class MjPlayerInfo
    {
        public MjPlayerInfo()
        {
        }

        public uint PosId
        {
            get;
            set;
        }

        public String Account
        {
            get;
            set;
        }

        public String Nickname
        {
            get;
            set;
        }

        public int Title
        {
            get;
            set;
        }

        public int Authenticate
        {
            get;
            set;
        }

        public int Level
        {
            get;
            set;
        }

        public int VipRank
        {
            get;
            set;
        }

        public int PersonalRank
        {
            get;
            set;
        }

        public int RoleId
        {
            get;
            set;
        }

        public int ClothesId
        {
            get;
            set;
        }

        public double NowPoint
        {
            get;
            set;
        }

        public Boolean PinchHit
        {
            get;
            set;
        }

        public Boolean Cpu
        {
            get;
            set;
        }

        public Boolean Disconnected
        {
            get;
            set;
        }

        public Boolean LeaveForRace
        {
            get;
            set;
        }

        public Int32 PlayerState
        {
            get;
            set;
        }

        public Double TotalGainPoint
        {
            get;
            set;
        }

        public Int32 WinRoundTotal
        {
            get;
            set;
        }

        public Int32 LoseRoundTotal
        {
            get;
            set;
        }

        public Int32 DrawRoundTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on every read from the win, lose and draw tallies, with no stored field, so it
        /// changes as soon as any tally is set.
        /// </summary>
        public Int32 RoundTotal
        {
            get
            {
                return WinRoundTotal + LoseRoundTotal + DrawRoundTotal;
            }
        }

        public Int32 WinPercent
        {
            get
            {
                // With no rounds tallied the rate is reported as 0, which also keeps the division
                // below from dividing by zero.
                if (RoundTotal == 0)
                {
                    return 0;
                }
                // Multiplying by 100 before the integer division keeps the percentage, which then
                // truncates: 2 wins out of 3 rounds gives 200 / 3 = 66, not 67.
                return WinRoundTotal * 100 / RoundTotal;
            }
        }
    }
}
