/*
 * Pushes mahjong table state into bound NGUI widgets: money, round, bet, tai, wind icon, dealer
 * marker, table winnings and remaining tile count. Each setter returns early when its widget field
 * is unassigned, so a board without one of these widgets still accepts every call. The round text
 * is built from format string 1206, with the wind round and the dealer position each mapped
 * through the same four wind values to strings 1207 to 1210. The setters share no state beyond the
 * serialized fields, so they can be called in any order.
 */
using Game.Common;
using System;
using UnityEngine;

namespace Game.Gui.Component {
    /// <summary>
    /// UI 板子訊息.
    /// </summary>
    public class UiMjBoardInfo : MonoBehaviour {

        public UILabel gold;
        public UILabel round;
        public UILabel bet;
        public UILabel tai;
        public UISprite wind;
        public GameObject dealer;
        public UILabel dealerCount;
        public UILabel gainGold; // 這牌桌贏得的鈦金
        public UILabel remainTile; // 剩餘牌數

        public void SetMoney(double money) {
            if( this.gold == null) return;
            // Values at or above 1,000,000,000 show the capped text: 1500000000 gives
            // "999999999+", while 999999999 prints as is.
            gold.text = money < 1000000000 ? money.ToString() : "999999999+";
        }

        public void SetRound(uint windRound, uint dealerPos) {
            if( this.round == null) return;
            // String 1206 is used as a format with {0} as the wind round text and {1} as the
            // dealer position text; either becomes empty for a value outside the four winds.
            round.text = string.Format(DefString.GetString(1206), GetWindRoundText(windRound), GetDealerPosText(dealerPos));
        }

        public void SetBet(int bet) {
            if (this.bet == null) return;
            this.bet.text = bet.ToString();
        }

        public void SetTai(int tai) {
            if (this.tai == null) return;
            this.tai.text = tai.ToString();
        }

        public void SetWind(uint wind) {
            if( this.wind == null) return;
            // Maps each GameInfo.Wind value to its icon sprite name; any other value sets an empty
            // sprite name.
            Func<uint, string> GetWindSpriteName = (windId) => {
                switch (windId)
                {
                case (uint)Project.Mj.GameInfo.Wind.EAST:
                    return "icon_windeast";
                case (uint)Project.Mj.GameInfo.Wind.SOUTH:
                    return "icon_windsouth";
                case (uint)Project.Mj.GameInfo.Wind.WEST:
                    return "icon_windwest";
                case (uint)Project.Mj.GameInfo.Wind.NORTH:
                    return "icon_windnorth";
                default:
                    return string.Empty;
                }
            };
            this.wind.spriteName = GetWindSpriteName(wind);
        }

        public void SetDealer(bool isDealer, uint count = 0) {
            // Both the marker and the count label must be assigned, otherwise neither is changed.
            if (this.dealer == null || dealerCount == null) return;
            dealer.SetActive(isDealer);
            // A count of 0 clears the label and 2 shows "+2"; the count is written even when
            // isDealer is false.
            dealerCount.text = count != 0 ? string.Format("+{0}", count) : string.Empty;
        }

        public void SetTotalGainPoint(double totalGainPoint) {
            if (gainGold == null ) return;
            gainGold.text = totalGainPoint.ToString();
        }

        public void SetRemainTile(uint remainTile)
        {
            if (this.remainTile == null) return;
            this.remainTile.text = remainTile.ToString();
        }

        /// <summary>
        /// Returns the localized name of the round's wind, or an empty string for a value that is
        /// not one of the four winds.
        /// </summary>
        string GetWindRoundText(uint winRound)
        {
            string windRoundText = string.Empty;
            switch (winRound) {
            case (uint)Project.Mj.GameInfo.Wind.EAST:
                windRoundText = DefString.GetString(1207);
                break;
            case (uint)Project.Mj.GameInfo.Wind.SOUTH:
                windRoundText = DefString.GetString(1208);
                break;
            case (uint)Project.Mj.GameInfo.Wind.WEST:
                windRoundText = DefString.GetString(1209);
                break;
            case (uint)Project.Mj.GameInfo.Wind.NORTH:
                windRoundText = DefString.GetString(1210);
                break;
            default:
                break;
            }
            return windRoundText;
        }

        /// <summary>
        /// The dealer position is compared against the Wind values, so callers pass the seat as a
        /// wind value; the result uses the same four strings as the round text.
        /// </summary>
        string GetDealerPosText(uint dealerPos)
        {
            string dealerPosText = string.Empty;
            switch (dealerPos) {
            case (uint)Project.Mj.GameInfo.Wind.EAST:
                dealerPosText = DefString.GetString(1207);
                break;
            case (uint)Project.Mj.GameInfo.Wind.SOUTH:
                dealerPosText = DefString.GetString(1208);
                break;
            case (uint)Project.Mj.GameInfo.Wind.WEST:
                dealerPosText = DefString.GetString(1209);
                break;
            case (uint)Project.Mj.GameInfo.Wind.NORTH:
                dealerPosText = DefString.GetString(1210);
                break;
            default:
                break;
            }
            return dealerPosText;
        }

    }

}
