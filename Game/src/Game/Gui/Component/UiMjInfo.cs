/*
 * Shows one seat's player details (name, title, level, money, points, record, dealer mark, seat
 * wind and portrait) on NGUI labels and sprites. Each setter does nothing when its widget is not
 * assigned, so a layout can leave out parts. Reset writes default values through those same
 * setters.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// 麻將-Info
    /// </summary>
    public class UiMjInfo : MonoBehaviour
    {
        /// <summary>
        /// Info的位置
        /// </summary>
        public enum InfoPos
        {
            MAIN,
            RIGHT,
            OPPOSITE,
            LEFT
        }

        public InfoPos infoPos; //玩家位置
        public UILabel nickname; //玩家暱稱
        public UILabel title; //玩家稱號
        public UILabel level; //玩家等級
        public UILabel money; //玩家遊戲幣
        public UILabel totalGainPoint; //總共贏取點數
        public UILabel battleRecord; //戰績
        public UISprite dealer; //莊家
        public UISprite wind; //門風
        public UISprite icon; //頭像

        /// <summary>
        /// Resets through the setters, so missing widgets are skipped; icon is used directly and
        /// must be assigned.
        /// </summary>
        public void Reset()
        {
            SetNickname(string.Empty);
            SetTitle(string.Empty);
            SetLevel(1); // magic number
            SetMoney(0);
            SetTotalGainPoint(0);
            SetDealer(false);
            SetWind(0);
            SetBattleRecord(string.Empty);
            icon.atlas = null;
        }

        /// <summary>
        /// 設定昵稱
        /// </summary>
        /// <param name="nickname"></param>
        public void SetNickname(string nickname)
        {
            // A null nickname leaves the label as it is rather than blanking it.
            if (this.nickname == null || nickname == null) return;
            this.nickname.text = nickname.ToString();
        }

        /// <summary>
        /// 設定稱號
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
            if (this.title == null || title == null) return;
            this.title.text = title.ToString();
        }

        /// <summary>
        /// 設定等級
        /// </summary>
        /// <param name="level"></param>
        public void SetLevel(int level)
        {
            if (this.level == null) return;
            // Reset's value of 1 shows as "LV 1".
            this.level.text = string.Format("LV {0}", level);
        }

        /// <summary>
        /// 設定遊戲幣
        /// </summary>
        /// <param name="money"></param>
        public void SetMoney(double money)
        {
            if (this.money == null) return;
            // The shown text comes from the step string GameFunc builds from the amount.
            string moneyStep = GameFunc.GetMoneyStep(money);
            this.money.text = GameFunc.GetMoneyStepText(moneyStep);
        }

        /// <summary>
        /// 設定得點
        /// </summary>
        /// <param name="totalGainPoint"></param>
        public void SetTotalGainPoint(double totalGainPoint)
        {
            if (this.totalGainPoint == null) return;
            // Zero and positive values get a leading plus; negative values keep their own minus.
            // So 0 gives "+0", 12.5 gives "+12.5" and -3 gives "-3".
            string positive = (totalGainPoint >= 0) ? "+" : string.Empty;
            this.totalGainPoint.text = string.Format("{0}{1}", positive, totalGainPoint);
        }

        /// <summary>
        /// 設定莊家
        /// </summary>
        /// <param name="isDealer"></param>
        public void SetDealer(bool isDealer)
        {
            if (dealer == null) return;
            // The dealer mark is shown or hidden by enabling the sprite, not by changing its
            // image.
            dealer.enabled = isDealer;
        }

        /// <summary>
        /// 設定風向
        /// </summary>
        /// <param name="wind"></param>
        public void SetWind(uint wind)
        {
            if (this.wind == null) return;
            System.Func<uint, string> spriteName = (windId) =>
            {
                // Wind IDs 1 to 4 map to east, south, west and north. Any other value, such as the
                // 0 used by Reset, gives a null sprite name.
                switch (windId)
                {
                    case 1:
                        return "icon_windeast";

                    case 2:
                        return "icon_windsouth";

                    case 3:
                        return "icon_windwest";

                    case 4:
                        return "icon_windnorth";
                }
                return null;
            };
            this.wind.spriteName = spriteName(wind);
        }


        /// <summary>
        /// 設定戰績
        /// </summary>
        /// <param name="battleRecord"></param>
        public void SetBattleRecord(string battleRecord)
        {
            if (this.battleRecord == null) return;
            this.battleRecord.text = battleRecord.ToString();
        }

    }//end class
}
