/*
 * Manages local notifications through the app lifecycle. Pending ones are cleared on start, resume
 * and quit. On pause or quit the notices are rebuilt and their ids saved. When the push setting is
 * 0, only the pause and resume handling is skipped.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Util;

namespace Game.Project.Notification
{
    public class NotificationBehaviour : MonoBehaviour
    {
        void Awake()
        {
            CancelNotification();
        }

        void OnApplicationPause(bool paused)
        {
            NotificationProcess(paused);
        }

        void OnApplicationQuit()
        {
            CancelNotification();

            // Cleared first, then rebuilt and saved as on pause.
            NotificationProcess(true);
        }

        void NotificationProcess(bool paused)
        {
            if (ClientPrefs.IsPushNotificationOn == 0)
            {
                return;
            }

            if (!paused)
            {
                CancelNotification();
            }
            else
            {
                ClientNoticeDataMgr.Instance.ClientNoticeItem();

                NotificationManager.Instance.SaveLocalNotificationIds();
            }
        }

        void CancelNotification()
        {
            // The saved ids are loaded first, so the clean step can reach notifications scheduled
            // in an earlier session.
            NotificationManager.Instance.LoadLocalNotificationIds();

            NotificationManager.Instance.CleanAllNotification();
        }
    }
}
