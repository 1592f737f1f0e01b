using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// One notice the server's operator put up: shown once to each player as a marquee line, and
    /// listed on the bulletin board while it runs.
    /// </summary>
    public sealed class Notice
    {
        public int Id;
        public string Title;
        public string Content;
        public uint Start;
        public uint End;
    }

    /// <summary>
    /// The server's operator settings and notices: the switches the version answer carries (the
    /// console, forced trace points, the enable list "KEY:1&amp;KEY:0") and the notices.
    /// </summary>
    public sealed class SystemState
    {
        // a notice runs this long from the moment it is put up
        const uint NoticeSeconds = 30 * 86400;

        readonly object _lock = new object();
        readonly List<Notice> _notices = new List<Notice>();

        readonly List<string> _reports = new List<string>();

        public bool TitanConsole { get; set; }
        public bool ForceEnableTracePointer { get; set; }
        public string EnableList { get; set; } = string.Empty;

        /// <summary>
        /// Puts up a notice "title|content" (a text without '|' is both).
        /// </summary>
        public Notice AddNotice(string text)
        {
            int cut = text.IndexOf('|');
            lock (_lock)
            {
                var n = new Notice
                {
                    Id = _notices.Count + 1,
                    Title = cut < 0 ? text : text.Substring(0, cut),
                    Content = cut < 0 ? text : text.Substring(cut + 1),
                    Start = World.Now,
                };
                n.End = n.Start + NoticeSeconds;
                _notices.Add(n);
                return n;
            }
        }

        /// <summary>
        /// The notices running now, oldest first.
        /// </summary>
        public List<Notice> Running()
        {
            uint now = World.Now;
            lock (_lock)
            {
                return _notices.FindAll(n => n.Start <= now && now < n.End);
            }
        }

        /// <summary>
        /// Keeps a client's report (its error lines, its trace points) as "acc kind: text".
        /// </summary>
        public void Report(Player p, string kind, string text)
        {
            lock (_lock)
            {
                _reports.Add(string.Format("{0} {1}: {2}", p.Acc, kind, text));
            }
        }

        public List<string> Reports()
        {
            lock (_lock)
            {
                return new List<string>(_reports);
            }
        }

    }
}
