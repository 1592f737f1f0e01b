/*
 * Asks the server for system notices at most once every 60 seconds of adjusted game time. Check is
 * meant to be called often and sends the RPC only when the next allowed time is reached.
 */
using Game.Common;
using Game.RpcImplement;

namespace Game.Project.Player
{
    /// <summary>
    /// 系統通知管理
    /// </summary>
    public sealed class SystemNotice
    {
        private const int _CHECK_INTVAL_TIME = 60;

        /// <summary>
        /// Starts at 0, so the first Check sends at once. At adjusted time 1000, the next send is
        /// allowed from 1060.
        /// </summary>
        private int _nextCheckTime;

        public SystemNotice()
        {
        }
        public void Check()
        {
            var adjustTime = GameTime.instance.GetAdjustTime();
            if (adjustTime < _nextCheckTime)
                return;

            RpcSender.CheckSystemNotice();
            _nextCheckTime = adjustTime + _CHECK_INTVAL_TIME;
        }
    }
}
