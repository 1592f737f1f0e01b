// Stand-in for the PrisaVio_DLL screen logger (no on-screen console): each logger keeps its latest
// lines and prints what it would put on screen, while the screen log is shown (or in development
// mode).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrisaVio_DLL.DebugLog
{
    public static class G_ScreenLog
    {
        private static bool _developmentMode;

        public static bool isShowOnScreen { get; set; }

        public static void Initial(bool developmentMode, bool showOnScreen)
        {
            _developmentMode = developmentMode;
            isShowOnScreen = showOnScreen;
        }

        internal static bool Printing
        {
            get { return isShowOnScreen || _developmentMode; }
        }

        /// <summary>A logger on a new object: shownLines on screen, keptLines kept.</summary>
        public static CDebugLog CreateOneDebugLog(string name, int shownLines, int keptLines)
        {
            GameObject go = new GameObject(name);
            CDebugLog log = go.AddComponent<CDebugLog>();
            log.Setup(shownLines, keptLines);
            return log;
        }
    }

    public class CDebugLog : MonoBehaviour
    {
        private readonly List<string> _lines = new List<string>();
        private int _shownLines = 5;
        private int _keptLines = 10;

        internal void Setup(int shownLines, int keptLines)
        {
            _shownLines = Math.Max(1, shownLines);
            _keptLines = Math.Max(_shownLines, keptLines);
        }

        private void Add(string kind, string line)
        {
            _lines.Add(line);
            while (_lines.Count > _keptLines)
                _lines.RemoveAt(0);

            if (!G_ScreenLog.Printing)
                return;
            if (kind == "error")
                Debug.LogError("[" + name + "] " + line);
            else if (kind == "warning")
                Debug.LogWarning("[" + name + "] " + line);
            else
                Debug.Log("[" + name + "] " + line);
        }

        public void AddLog(string msg)
        {
            Add("log", msg);
        }

        public void AddWarningLog(string msg)
        {
            Add("warning", msg);
        }

        public void AddErrLog(string msg)
        {
            Add("error", msg);
        }

        public void AddErrLog(object src, Exception e)
        {
            Add("error", src + ": " + e.Message + " trace: " + e.StackTrace);
        }
    }
}
