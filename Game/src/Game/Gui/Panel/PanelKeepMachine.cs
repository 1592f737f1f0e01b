/*
 * Shows a panel offered when leaving a slot machine. It lists the machine's JP1, JP2 and Bonus
 * counts, win rate, system and member keep times, the player's VIP level and a live timeout time,
 * all read from the player's Slot1 playing-machine data when the panel opens. The keep and cancel
 * buttons log a trace point and ask the Lua PlayerScene leave_game function to leave, with reserve
 * set to true or false. A click on the background closes the current sub-scene. Show and Hide run
 * a tween; the UI stays locked under "preleaveMachine" while the panel is open, and all input is
 * locked for the length of each tween.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Gui.Panel;
using Game.Core.Extension;
using Game.Project;
using Game.Core.Gui.Interface;
using Game.Project.Manager;
using Game.Core.Common;
using Game.Project.Player;
using TitanUtil;
using Game.Core.Scene;
using Game.Project.Data;
using Game.Core.Util;
using System.Collections.Generic;
using Game.Form.Table;
using Game.Common;
using Newtonsoft.Json;

namespace Game.Gui.Panel
{
    /// <summary>
    /// 離開保留
    /// </summary>
    public class PanelKeepMachine : PanelBase
    {
        /// <summary>
        /// 該機臺JP1已經跑的次數
        /// </summary>
        [SerializeField]
        UILabel _jp1CountLabel = null;

        /// <summary>
        /// 該機臺JP2已經跑的次數
        /// </summary>
        [SerializeField]
        UILabel _jp2CountLabel = null;

        /// <summary>
        /// 該機臺Bonus已經跑的次數
        /// </summary>
        [SerializeField]
        UILabel _bonusCountLabel = null;

        /// <summary>
        /// 該機臺的WinRate
        /// </summary>
        [SerializeField]
        UILabel _winRateLabel = null;

        /// <summary>
        /// 該機臺-系統保留時間
        /// </summary>
        [SerializeField]
        UILabel _sysKeepTimeLabel = null;

        /// <summary>
        /// 該機臺-會員保留時間
        /// </summary>
        [SerializeField]
        UILabel _vipKeepTimeLabel = null;

        /// <summary>
        /// 玩家等級
        /// </summary>
        [SerializeField]
        UILabel _vipLevelLabel = null;

        /// <summary>
        /// 系統逾時。此為系統預計保留逾時時間
        /// </summary>
        [SerializeField]
        UILabel _timeoutLabel = null;

        /// <summary>
        ///留下機臺
        /// </summary>
        [SerializeField]
        UIButton _keepBtn = null;

        /// <summary>
        /// 不留下機臺
        /// </summary>
        [SerializeField]
        UIButton _cancelBtn = null;

        /// <summary>
        /// 包覆彈窗的背景，這也是一個Button，為的是讓玩家可以點背景關閉窗體
        /// </summary>
        [SerializeField]
        UIButton _bgBtn = null;

        /// <summary>
        /// 動畫
        /// </summary>
        [SerializeField]
        UIPlayTween _playTween = null;

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        /// <summary>
        /// Click handlers are attached on every enable and removed on disable, so a hidden panel
        /// holds no button callbacks.
        /// </summary>
        protected override void OnPanelEnable()
        {
            if (null != _keepBtn)
            {
                _keepBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = this.OnBtnKeepClick;
            }
            if (null != _cancelBtn)
            {
                _cancelBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = this.OnBtnCancelClick;
            }
            if (null != _bgBtn)
            {
                _bgBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = this.OnBtnBgClick;
            }
        }

        protected override void OnPanelDisable()
        {
            if (null != _keepBtn)
            {
                _keepBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            if (null != _cancelBtn)
            {
                _cancelBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
            if (null != _bgBtn)
            {
                _bgBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }

            // The UI lock is released on disable whether the panel closed through its out-tween or
            // was turned off some other way.
            LockManager.Instance.UnlockUI("preleaveMachine", false);
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
            // If the panel is destroyed mid-tween, the tween's finished handler never runs, so
            // both direction locks are released here as well.
            LockManager.Instance.UnlockUI("preleaveMachine", false);
            LockManager.Instance.UnlockAll("preleaveMachine(in)");
            LockManager.Instance.UnlockAll("preleaveMachine(out)");
        }

        /// <summary>
        /// 顯示此Panel
        /// </summary>
        public void Show()
        {
            // PlayTween activates the panel and fills its labels before the in-tween starts.
            PlayTween(true);
            LockManager.Instance.LockUI("preleaveMachine", false);
        }

        /// <summary>
        /// 隱藏Panel
        /// </summary>
        public void Hide()
        {
            PlayTween(false);
            // The UI lock is released right away, while the panel stays visible until the
            // out-tween ends and deactivates it.
            LockManager.Instance.UnlockUI("preleaveMachine", false);
        }

        /// <summary>
        /// 播放動畫
        /// </summary>
        /// <param name="forward"></param>
        private void PlayTween(bool forward)
        {
            // 防呆
            if (null == _playTween)
            {
                // With no tween assigned the method returns here, so Show neither activates nor
                // fills the panel, and Hide does not deactivate it.
                Log.Warn("_playTween is null.");
                return;
            }

            _playTween.tweenGroup = forward ? 0 : 1;

            // Separate keys let the in and out locks be released independently by their own
            // finished handlers.
            string lockKey = "preleaveMachine" + (forward ? "(in)" : "(out)");

            // 動畫播放結束回調事件
            EventDelegate.Add(_playTween.onFinished, delegate ()
            {
                // 隱藏
                if (false == forward)
                {
                    // Only the out-tween deactivates the panel. The handler is one-shot, so it is
                    // removed after this tween finishes.
                    this.SetActive(false);
                }

                // 解鎖
                LockManager.Instance.UnlockAll(lockKey);
            }, true);

            // Activation and label setup come before the tween plays, so the in-animation shows
            // the filled panel.
            if (forward)
            {
                this.SetActive(true);
                this.OnInit();
            }

            // 加上動畫鎖
            LockManager.Instance.LockAll(lockKey);

            // The lock is taken before Play, so input stays blocked from the first frame of the
            // animation until the finished handler unlocks it.
            _playTween.Play(true);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void OnInit()
        {
            // 遊戲資料
            slot1_playing_machine_data playMacData = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().PlayingMachineData;

            // JP1紀錄計數
            OnUpdateJp1CountLabel(playMacData.jp1Count);

            // JP2紀錄計數
            OnUpdateJp2CountLabel(playMacData.jp2Count);

            // Bonus紀錄計數
            OnUpdateBonusCountLabel(playMacData.bounsCount);

            // 顯示目前勝率
            OnUpdateWinRateLabel(playMacData.winRate);

            // 系統保留時間
            OnUpdateSysKeepTimeLabel(playMacData.sysKeepTime);

            // 會員保留時間
            OnUpdteVipKeepTimeLabel(playMacData.vipKeepTime);

            // 玩家等級
            OnUpdateVipLevelLabel(playMacData.vipLevel);

            // 保留逾時
            OnUpdateTimeoutLabel(playMacData.sysKeepTime);
        }

        /// <summary>
        ///  更新JP1的統計量
        /// </summary>
        /// <param name="count"></param>
        private void OnUpdateJp1CountLabel(int count)
        {
            // Each label updater logs a warning and returns when its label is not assigned, so a
            // missing reference leaves that one field unchanged instead of throwing.
            if (null == _jp1CountLabel)
            {
                Log.Warn("_jp1CountLabel is null.");
                return;
            }

            _jp1CountLabel.text = count.ToString();
        }

        /// <summary>
        /// 更新JP2的統計量
        /// </summary>
        /// <param name="count"></param>
        private void OnUpdateJp2CountLabel(int count)
        {
            if (null == _jp2CountLabel)
            {
                Log.Warn("_jp2CountLabel is null.");
                return;
            }

            _jp2CountLabel.text = count.ToString();
        }

        /// <summary>
        /// 更新Bonus的統計量
        /// </summary>
        /// <param name="count"></param>
        private void OnUpdateBonusCountLabel(int count)
        {
            if (null == _bonusCountLabel)
            {
                Log.Warn("_bonusCountLabel is null.");
                return;
            }

            _bonusCountLabel.text = count.ToString();
        }

        /// <summary>
        /// 更新勝率
        /// </summary>
        /// <param name="rate"></param>
        private void OnUpdateWinRateLabel(int rate)
        {
            if (null == _winRateLabel)
            {
                Log.Warn("_winRateLabel is null.");
                return;
            }

            // Example: a rate of 35 is shown as "35%".
            _winRateLabel.text = string.Format("{0}%", rate);
        }

        /// <summary>
        /// 更新系統保留時間
        /// </summary>
        /// <param name="sec"></param>
        private void OnUpdateSysKeepTimeLabel(int sec)
        {
            if (null == _sysKeepTimeLabel)
            {
                Log.Warn("_sysKeepTimeLabel is null.");
                return;
            }

            // Seconds go through SecConvertToTimeString with the argument 3; the member keep time
            // uses the same call.
            _sysKeepTimeLabel.text = GameTime.instance.SecConvertToTimeString(sec, 3);
        }

        /// <summary>
        /// 更新會員保留時間
        /// </summary>
        /// <param name="sec"></param>
        private void OnUpdteVipKeepTimeLabel(int sec)
        {
            if (null == _vipKeepTimeLabel)
            {
                Log.Warn("_vipKeepTimeLabel is null.");
                return;
            }

            _vipKeepTimeLabel.text = GameTime.instance.SecConvertToTimeString(sec, 3);
        }

        /// <summary>
        /// 更新玩家等級
        /// </summary>
        /// <param name="level"></param>
        private void OnUpdateVipLevelLabel(int level)
        {
            if (null == _vipLevelLabel)
            {
                Log.Warn("_vipLevelLabel is null.");
                return;
            }

            // Format string 3051 receives the level as its only argument.
            _vipLevelLabel.text = string.Format(DefString.GetString(3051), level);
        }

        /// <summary>
        /// 更新保留逾時
        /// </summary>
        /// <param name="keepTime"></param>
        private void OnUpdateTimeoutLabel(int keepTime)
        {
            if (null == _timeoutLabel)
            {
                Log.Warn("_timeoutLabel is null.");
                return;
            }

            // The coroutine is started by name; OnInit passes the system keep time as keepTime.
            StartCoroutine("OnUpdateTimeoutLabelCor", keepTime);
        }

        /// <summary>
        /// 更新保留逾時
        /// </summary>
        /// <param name="keepTime"></param>
        /// <returns></returns>
        private IEnumerator OnUpdateTimeoutLabelCor(int keepTime)
        {
            // The loop has no exit; it ends only when Unity stops the coroutine, for example when
            // its GameObject is deactivated.
            while (true)
            {
                int sysTime = GameTime.instance.GetAdjustTime();
                // The shown time is recomputed each second from the adjusted current time. For
                // example, with time 1000 and keepTime 300 it shows the date for 1300, then 1301
                // one second later.
                int timeoutSysSec = sysTime + keepTime;

                // unixTimestamp => DateTime
                System.DateTime date = GameTime.instance.UnixTimeStampToDateTime(timeoutSysSec);

                // 要顯示的格式 yyyy/MM/dd HH:mm:ss
                this._timeoutLabel.text = date.ToString("yyyy/MM/dd HH:mm:ss");

                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// 離開機台
        /// </summary>
        /// <param name="reserve"> true: 反正進來的機台保留
        ///                    false: 是否下分後離開?</param>
        private void LeaveGame(bool reserve)
        {
            // 傳出json格式
            Dictionary<string, System.Object> jsonTable = new Dictionary<string, object>();
            // Produces a JSON object such as {"reserve":true}, which is the single argument of the
            // Lua call.
            jsonTable.Add("reserve", reserve);
            string jsonParams = JsonConvert.SerializeObject(jsonTable);

            // The Lua side carries out the leave; this panel does not hide itself here.
            HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "leave_game", new object[] { jsonParams });
        }

        /// <summary>
        /// 留下機台按鈕
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnKeepClick(GameObject go)
        {
			// A distinct trace point is logged before each button's leave request.
			Game.Core.Common.SingletonBase<TracePointer>.Instance.AddLog (TracePointDesignTable.SLOT1_LEAVE_KEEP_BTN,null);
            this.LeaveGame(true);
        }

        /// <summary>
        /// 不留下機台按鈕
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnCancelClick(GameObject go)
        {
			Game.Core.Common.SingletonBase<TracePointer>.Instance.AddLog (TracePointDesignTable.SLOT1_LEAVE_DONT_KEEP_BTN,null);
            this.LeaveGame(false);
        }

        /// <summary>
        /// 按了背景按鈕
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnBgClick(GameObject go)
        {
            // Background clicks close the current scene's sub-scene rather than calling Hide.
            SceneManager.Instance.CurScene.CloseCurSubScene();
        }
        

    }
}
