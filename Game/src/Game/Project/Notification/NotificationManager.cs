/*
 * Schedules local notifications through EtceteraAndroid, keeps each returned id in a list so they
 * can be cancelled later, and saves that list as JSON in ClientPrefs.LocalNotificationIds so ids
 * outlive the process. CleanAllNotification walks only the in-memory list, so ids from an earlier
 * run are cancelled only after LoadLocalNotificationIds has restored them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Game.Project.Notification
{
	public class NotificationManager
	{

		private static NotificationManager _pnInstance;

		public static NotificationManager Instance
		{
			get
			{
				if (_pnInstance == null)
				{
					_pnInstance = new NotificationManager();
				}			
				return _pnInstance;
			}
		}

		private List<int> _notifications;

		public NotificationManager()
		{
			_notifications = new List<int>();
		}

		public void CleanAllNotification()
		{
			for (int i = 0; i < _notifications.Count; i++)
			{
				EtceteraAndroid.cancelNotification(_notifications[i]);
			}
			// Emptied after cancelling so a second call does not cancel the same ids again.
			_notifications.Clear();
		}

		/**
		 * 多久後送出通知
		 */
		public void NotifyAfter(long secondsFromNow, string title, string message, string tickerText)
		{
			
			// Icon names, the empty string and -1 are fixed here; only the returned id is kept for
			// later cancelling.
			int id = EtceteraAndroid.scheduleNotification(secondsFromNow, title, message, tickerText, "ic_launcher", "ic_launcher", string.Empty, -1);
			_notifications.Add(id);
		}
            
		/**
		 * 特定的時間點送出通知 
		 * fireDate - 時間
		 */
		public void NotifyAt(DateTime fireDate, string title, string message, string tickerText)
		{
			TimeSpan ts = fireDate.Subtract(DateTime.Now);
			// The cast drops fractions, e.g. 90.7 seconds away schedules at 90.
			long totalSeconds = (long) ts.TotalSeconds;
			// Dates in the past, now, or under one second away are dropped without scheduling
			// anything.
			if (totalSeconds > 0)
			{
				NotifyAfter(totalSeconds, title, message, tickerText);
			}
		}
		public void SaveLocalNotificationIds()
		{
			string JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(_notifications);
			Game.Core.Common.ClientPrefs.LocalNotificationIds = JsonString;
		}
		public void LoadLocalNotificationIds()
		{
			string res = Game.Core.Common.ClientPrefs.LocalNotificationIds;
			if (res != null && !res.Equals(string.Empty))
			{
				_notifications = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(res);
				// Cleared after reading, so a second load without a save in between gets an empty
				// list.
				Game.Core.Common.ClientPrefs.LocalNotificationIds = string.Empty;
			}
			else
			{
				_notifications = new List<int>();
			}
		}
	}
}
