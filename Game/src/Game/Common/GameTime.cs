using System;
using UnityEngine;

namespace Game.Common
{
    /// <summary>
    /// Client and server time. The server's unix time (seconds) arrives with serverTime; from then
    /// GetAdjustTime runs it on with the client's real time since that moment. Before the server
    /// time is known, the client's own clock stands in.
    /// </summary>
    public class GameTime
    {
        public const int ONE_DAY_TIMESTAMP = 24 * 60 * 60;
        public const int ONE_WEEK_TIMESTAMP = 7 * ONE_DAY_TIMESTAMP;

        /// <summary>
        /// Formats of SecConvertToTimeString: the number of fields shown.
        /// </summary>
        public static class TimeFormat
        {
            public const int HH_MM_SS = 3;
        }

        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly GameTime _instance = new GameTime();

        private int _serverTime;
        private float _clientTick;

        public GameTime()
        {
            clientTime = DateTime.Now;
        }

        public static GameTime instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The client's local time when the server time was last set.
        /// </summary>
        public DateTime clientTime { get; set; }

        /// <summary>
        /// The server's unix time as last received; setting it marks the client time and tick.
        /// </summary>
        public int serverTime
        {
            get { return _serverTime; }
            set
            {
                _serverTime = value;
                _clientTick = Time.realtimeSinceStartup;
                clientTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Real seconds since start-up when the server time was last set.
        /// </summary>
        public float clientTick
        {
            get { return _clientTick; }
        }

        /// <summary>
        /// The server's unix time now.
        /// </summary>
        public int GetAdjustTime()
        {
            if (_serverTime == 0)
            {
                return GetNowTimeStamp();
            }
            return _serverTime + (int)(Time.realtimeSinceStartup - _clientTick);
        }

        /// <summary>
        /// The unix time of 00:00 UTC of the server's current day.
        /// </summary>
        public int GetTodayTime()
        {
            int now = GetAdjustTime();
            return now - now % ONE_DAY_TIMESTAMP;
        }

        /// <summary>
        /// The client clock's unix time now.
        /// </summary>
        public int GetNowTimeStamp()
        {
            return (int)GetDateTime2TimeStamp(DateTime.UtcNow);
        }

        /// <summary>
        /// Seconds from now (server time) until the given server unix time, never below 0.
        /// </summary>
        public int CalcServerTimeLeft(int serverTimeStamp)
        {
            return Math.Max(0, serverTimeStamp - GetAdjustTime());
        }

        /// <summary>
        /// The client's local time at which the server clock shows the given unix time.
        /// </summary>
        public DateTime ServerTime2ClientTime(int serverTimeStamp)
        {
            if (_serverTime == 0)
            {
                return UnixTimeStampToDateTime(serverTimeStamp);
            }
            return clientTime.AddSeconds(serverTimeStamp - _serverTime);
        }

        /// <summary>
        /// Unix seconds of the time; a time of unspecified kind counts as local time.
        /// </summary>
        public double GetDateTime2TimeStamp(DateTime dateTime)
        {
            return (dateTime.ToUniversalTime() - _epoch).TotalSeconds;
        }

        /// <summary>
        /// The local time of the unix seconds.
        /// </summary>
        public DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            return _epoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        /// <summary>
        /// Seconds as two-digit fields joined by ':': format 1 SS, 2 MM:SS, 3 HH:MM:SS,
        /// 4 DD:HH:MM:SS. The first field holds all that is left (e.g. 100 hours in format 3).
        /// </summary>
        public string SecConvertToTimeString(int sec, int format)
        {
            if (sec < 0)
            {
                sec = 0;
            }
            int fields = Math.Max(1, Math.Min(4, format));
            int[] units = { ONE_DAY_TIMESTAMP, 60 * 60, 60, 1 };
            string text = string.Empty;
            int rest = sec;
            for (int i = 4 - fields; i < 4; i++)
            {
                int value = rest / units[i];
                rest -= value * units[i];
                text += (text.Length > 0 ? ":" : string.Empty) + value.ToString("00");
            }
            return text;
        }

        /// <summary>
        /// 1..6 are Monday..Saturday, 7 (or 0) is Sunday.
        /// </summary>
        public DayOfWeek NumberToDayOfWeek(int number)
        {
            return (DayOfWeek)(((number % 7) + 7) % 7);
        }
    }
}
