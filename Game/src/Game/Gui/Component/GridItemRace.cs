/*
 * Race list row that exposes its labels, sprites and particle objects through properties and runs
 * a per-second countdown on timeText. InitCalculateCountdown stops any running countdown, gets a
 * number of seconds from RaceData.SetTime, and starts a repeating Countdown invoke only when that
 * number is positive. Countdown decrements the value, writes the formatted time and stops itself
 * at zero. StopCountdown is public so that owners can halt the timer.
 */
using System;
using Game.Common;

namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Core.Scene;
    using Game.Core.Common;

    public class GridItemRace : MonoBehaviour
    {
        #region Parameters

        [SerializeField] private UILabel timeText;
        public UILabel TimeText
        {
            get { return timeText; }
            set { timeText = value; }
        }

        [SerializeField] private UILabel timeSEText;
        public UILabel TimeSEText
        {
            get { return timeSEText; }
            set { timeSEText = value; }
        }

        [SerializeField] private UILabel rewardText;
        public UILabel RewardText
        {
            get { return rewardText; }
            set { rewardText = value; }
        }

        [SerializeField] private UILabel roundText;
        public UILabel RoundText
        {
            get { return roundText; }
            set { roundText = value; }
        }

        [SerializeField] private UIButton btn;
        public UIButton Btn
        {
            get { return btn; }
            set { btn = value; }
        }

        [SerializeField] private UILabel btnText;
        public UILabel BtnText
        {
            get { return btnText; }
            set { btnText = value; }
        }

        [SerializeField] private UISprite icon;
        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        [SerializeField] private UISprite reward;
        public UISprite Reward
        {
            get { return reward; }
            set { reward = value; }
        }

        [SerializeField] private UISprite notStart;
        public UISprite NotStart
        {
            get { return notStart; }
            set { notStart = value; }
        }

        [SerializeField] private GameObject startRaceParticle;
        public GameObject StartRaceParticle
        {
            get { return startRaceParticle; }
            set { startRaceParticle = value; }
        }

        [SerializeField] private GameObject endRaceParticle;
        public GameObject EndRaceParticle
        {
            get { return endRaceParticle; }
            set { endRaceParticle = value; }
        }

        /// <summary>
        /// Seconds remaining. StopCountdown resets it to 0.
        /// </summary>
        private int _countdown;

        #endregion

        #region InitCalculateCountdown
        /// <summary>
        /// Initialize Calculate Countdown
        /// 初始化計算倒數計時
        /// </summary>
        /// <param name="data"></param>
        public void InitCalculateCountdown(Game.Project.Data.RaceData data)
        {
            // Cancelling first keeps a second init from stacking another repeating invoke, which
            // would tick Countdown twice per second.
            StopCountdown();
            _countdown = CalaulateCountdown(data);
            // A zero or negative result starts no timer and leaves the label showing whatever it
            // had before.
            if (_countdown <= 0)
            {
                StopCountdown();
                return;
            }
            StartCountdown();
        }
        #endregion

        #region CalaulateCountdown
        /// <summary>
        /// Calaulate Countdown
        /// 計算倒數計時
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int CalaulateCountdown(Game.Project.Data.RaceData data)
        {
            int countdown;
            // Convert.ToInt32 throws OverflowException when the value lies outside the int range.
            countdown = Convert.ToInt32(data.SetTime());
            return countdown;
        }
        #endregion

        #region Countdown
        /// <summary>
        /// Countdown
        /// 倒數計時
        /// </summary>
        private void Countdown()
        {
            // The first tick runs immediately and decrements before drawing. From 10 the label
            // first shows 9, the last value drawn is 1, and the tick that reaches 0 stops without
            // updating the label.
            _countdown--;
            if (_countdown <= 0)
            {
                StopCountdown();
                return;
            }
            SetLabel(GameTime.instance.SecConvertToTimeString(_countdown, 3));
        }
        #endregion

        #region StopCountdown
        /// <summary>
        /// Stop Countdown
        /// 停止倒數計時
        /// </summary>
        public void StopCountdown()
        {
            // CancelInvoke matches the method by name string, so renaming Countdown without
            // updating this string and StartCountdown leaves the timer running.
            CancelInvoke("Countdown");
            _countdown = 0;
        }
        #endregion

        #region StartCountdown
        /// <summary>
        /// Start Countdown
        /// 開始倒數計時
        /// </summary>
        private void StartCountdown()
        {
            // The zero delay makes the first tick run at once, then every 1 second.
            InvokeRepeating("Countdown", 0f, 1f);
        }
        #endregion

        #region SetLabel
        /// <summary>
        /// Set Time Text
        /// 設定時間文字
        /// </summary>
        /// <param name="value"></param>
        public void SetLabel(string value)
        {
            // Only timeText is written. The other labels are left to the owner through the
            // properties.
            timeText.text = value;
        }
        #endregion
    }
}
