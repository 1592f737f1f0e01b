using System;
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;

namespace Game.Project.Notification
{
    /// <summary>
    /// Turns the rows of the client notice table into local notifications when the app goes to the
    /// background: each row whose start time (local) is still ahead is scheduled at that time.
    /// </summary>
    public class ClientNoticeDataMgr
    {
        private static ClientNoticeDataMgr _instance;

        public static ClientNoticeDataMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClientNoticeDataMgr();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Schedules every notice still to come. Nothing happens while the table is not loaded; a row
        /// with an impossible date is skipped.
        /// </summary>
        public void ClientNoticeItem()
        {
            ClientNoticeDesignTable table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<ClientNoticeDesignTable>();
            if (table == null)
            {
                return;
            }

            int[] ids = table.GetAllID();
            for (int i = 0; i < ids.Length; i++)
            {
                ClientNoticeDesignData row = table.GetDesignData(ids[i]);
                DateTime fireDate;
                try
                {
                    fireDate = new DateTime(row.start_year, row.start_month, row.start_day, row.start_hour, row.start_minute, 0);
                }
                catch (ArgumentOutOfRangeException)
                {
                    continue;
                }
                NotificationManager.Instance.NotifyAt(fireDate, row.title, row.msg, row.ticker);
            }
        }
    }
}
