/*
 * Runs IEnumerator-based coroutines on a single persistent Unity component and flattens nested
 * enumerators with an explicit stack, so Unity only ever sees plain yield values. StartCoroutineEx
 * wraps an enumerator in a CoroutineEx, adds it to the shared list and starts InternalEnumerator.
 * Each frame, InternalEnumerator checks the stop flag and the timeout, may skip a step when the
 * frame is over budget, and otherwise advances one step through CoroutineEx.MoveNext. When a
 * wrapper finishes, fails, times out or is stopped, it is marked ended, its callback or the
 * default one is invoked, and it is removed from the list. Update resets the per-frame budget
 * state that InternalEnumerator reads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CoroutineManager : MonoBehaviour
{
    public delegate void CoroutineResNotify(CoroutineEx crex, CrNotifyKind ntkind);

    /// <summary>
    /// Upper bound on consecutive throttled skips: once _delay reaches 3, it resets to 0 and the
    /// step runs.
    /// </summary>
    const byte max_delay = 3;

    internal enum CrExecKind
    {
        resBreak,
        resContinue,
        resError
    }

    internal struct CrExecRes
    {
        internal object curr;
        internal CrExecKind kind;
    }

    public enum CrNotifyKind
    {
        nkNone,
        nkOk,
        nkTimeOut,
        nkBreak,
        nkError
    }

    public class CoroutineEx
    {
        internal Coroutine _crout;
        internal IEnumerator _enmtor;
        /// <summary>
        /// Holds parent enumerators that are suspended while a nested enumerator they yielded is
        /// running.
        /// </summary>
        internal Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal CoroutineResNotify _notify;
        internal object _custom;
        internal string _error;
        internal float _starttime;
        /// <summary>
        /// Absolute Time.time deadline; 0 means no timeout.
        /// </summary>
        internal float _timeout;
        internal float _lastruntime;
        internal bool _stoped;
        internal bool _ended;
        internal byte _delay;

        public Coroutine coroutine { get { return _crout; } }
        public string error { get { return _error; } }
        public object CustomObj { get { return _custom; } }

        public float ElapsedTime { get { return _ended ? 0 : Time.time - _starttime; } }
        public float PendingTime { get { return _ended ? 0 : Time.time - _lastruntime; } }
        public bool IsRunning { get { return !_ended; } }

        /// <summary>
        /// Advances the innermost enumerator by one step. It returns resContinue with a yield
        /// value, or with null after entering a child or finishing one that still has parents. It
        /// returns resBreak when everything has finished and resError when MoveNext threw, with the
        /// message kept in _error.
        /// </summary>
        internal CrExecRes MoveNext()
        {
            CrExecRes res;
            res.kind = CrExecKind.resBreak;
            res.curr = null;
            _lastruntime = Time.time;
            // When a child has just ended, _enmtor is null, so the parent is resumed here on the
            // following step.
            if (_enmtor == null && _stack.Count > 0)
                _enmtor = _stack.Pop();
            if (_enmtor != null)
            {
                bool bcontinue = false;
                try
                {
                    bcontinue = _enmtor.MoveNext();
                }
                catch (Exception e)
                {
                    res.kind = CrExecKind.resError;
                    _error = e.Message;
                }
                if (bcontinue)
                {
                    res.kind = CrExecKind.resContinue;
                    object curr = _enmtor.Current;
                    // YieldInstruction and WWW values are handed to Unity unchanged. Any other
                    // IEnumerator becomes the current child and the parent is pushed, so nothing
                    // is yielded from it on this step.
                    if (!(curr is YieldInstruction) && !(curr is WWW) && (curr is IEnumerator))
                    {
                        _stack.Push(_enmtor);
                        _enmtor = (IEnumerator)curr;
                    }
                    else
                        res.curr = curr;
                }
                else
                {
                    _enmtor = null;
                    // An error ends the whole coroutine even when parents remain on the stack.
                    if (res.kind != CrExecKind.resError && _stack.Count > 0)
                        res.kind = CrExecKind.resContinue;
                }
            }
            return res;
        }

        /// <summary>
        /// Exceptions from the callback are logged rather than thrown, so InternalEnumerator still
        /// removes the entry.
        /// </summary>
        internal void DoNotify(CrNotifyKind kd)
        {
            try
            {
                _notify(this, kd);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Only sets a flag. InternalEnumerator notices it at its next resumption and then reports
        /// nkBreak.
        /// </summary>
        public void Stop()
        {
            if (!_ended)
                _stoped = true;
        }
    }

    static CoroutineManager s_CroutMgr = null;
    List<CoroutineEx> _crouts = new List<CoroutineEx>();

    float _elapse;
    float _fpsgap;
    float _maxcost;
    bool _execadj;
    bool _overtime;

    public CoroutineResNotify default_notify;

    public static CoroutineManager Singleton
    {
        get
        {
            if ((s_CroutMgr == null))
            {
                GameObject go = new GameObject();
                DontDestroyOnLoad(go);
                s_CroutMgr = go.AddComponent<CoroutineManager>();
            }
            return s_CroutMgr;
        }
    }

    /// <summary>
    /// Clears the static field so the next Singleton access builds a new object. Coroutines running
    /// on the old component stop along with it, and they send no notification.
    /// </summary>
    public static void DoDestroy()
    {
        if (!s_CroutMgr)
            return;
        GameObject go = s_CroutMgr.gameObject;
        DestroyImmediate(s_CroutMgr);
        s_CroutMgr = null;
        Destroy(go);
        go = null;
    }

    void DoDefaultNotify(CoroutineEx cex, CrNotifyKind kd)
    {
        try
        {
            default_notify(cex, kd);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    void Start()
    {
        _elapse = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Throttling is armed for this frame only if the previous frame was slow. For example, with
    /// fps 30 the gap is 0.0333 s, so a 0.05 s frame sets _execadj.
    /// </summary>
    void Update()
    {
        _elapse = Time.realtimeSinceStartup;
        _overtime = false;
        if (_fpsgap > 0 && Time.deltaTime > _fpsgap)
            _execadj = true;
        else
            _execadj = false;
    }

    IEnumerator InternalEnumerator(CoroutineEx cex)
    {
        CrNotifyKind kd = CrNotifyKind.nkBreak;
        while (!cex._stoped)
        {
            if (cex._timeout > 0 && Time.time > cex._timeout)
            {
                kd = CrNotifyKind.nkTimeOut;
                break;
            }
            bool needdelay = false;
            // Once real time since Update exceeds _maxcost in a throttled frame, _overtime stays
            // set for the rest of the frame.
            if (_execadj && !_overtime && Time.realtimeSinceStartup - _elapse > _maxcost)
                _overtime = true;
            if (_overtime)
            {
                // The first overtime frame always skips. With _delay at 1 or 2, the step skips
                // when the random int from 0 to 3 exceeds _delay, which gives odds of 2/4 and 1/4.
                // At 3 the counter resets and the step runs.
                if (cex._delay >= max_delay)
                    cex._delay = 0;
                else if (cex._delay == 0)
                    needdelay = true;
                else
                    needdelay = cex._delay < UnityEngine.Random.Range(0, 4);
            }
            if (needdelay)
            {
                ++cex._delay;
                yield return null;
            }
            else
            {
                CrExecRes res = cex.MoveNext();
                if (res.kind == CrExecKind.resContinue)
                    yield return res.curr;
                else
                {
                    if (res.kind == CrExecKind.resBreak)
                        kd = CrNotifyKind.nkOk;
                    else
                        kd = CrNotifyKind.nkError;
                    break;
                }
            }
        }
        // The per-coroutine callback takes precedence over default_notify.
        cex._ended = true;
        if (cex._notify != null)
            cex.DoNotify(kd);
        else if (default_notify != null)
            DoDefaultNotify(cex, kd);
        _crouts.Remove(cex);
    }

    #region Static APIs

    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor)
    {
        return StartCoroutineEx(enumtor, null, null, 0);
    }

    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor, float timeout)
    {
        return StartCoroutineEx(enumtor, null, null, timeout);
    }

    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor, CoroutineResNotify notify)
    {
        return StartCoroutineEx(enumtor, notify, null, 0);
    }

    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor, CoroutineResNotify notify, float timeout)
    {
        return StartCoroutineEx(enumtor, notify, null, timeout);
    }

    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor, CoroutineResNotify notify, object custom)
    {
        return StartCoroutineEx(enumtor, notify, custom, 0);
    }

    /// <summary>
    /// timeout is in seconds from now; a value of 0 or less means none. The entry is added before
    /// StartCoroutine because the enumerator runs synchronously up to its first yield and may
    /// already finish and remove itself.
    /// </summary>
    public static CoroutineEx StartCoroutineEx(IEnumerator enumtor, CoroutineResNotify notify, object custom, float timeout)
    {
        CoroutineEx cex = new CoroutineEx();
        cex._enmtor = enumtor;
        cex._custom = custom;
        cex._notify = notify;
        cex._starttime = Time.time;
        if (timeout > 0)
            cex._timeout = Time.time + timeout;
        Singleton._crouts.Add(cex);
        cex._crout = Singleton.StartCoroutine(Singleton.InternalEnumerator(cex));
        return cex;
    }

    public static int CoroutineCount
    {
        get { return Singleton._crouts.Count; }
    }

    public static bool IsExists(CoroutineEx cex)
    {
        int index = Singleton._crouts.IndexOf(cex);
        return index >= 0;
    }

    /// <summary>
    /// With fps 30 and maxcost 0.01, throttling applies only after a frame longer than 1/30 s, and
    /// only once 10 ms of real time has passed since Update. A value of 0 or less in either
    /// argument disables it.
    /// </summary>
    public static void SetCostTimeLimit(int fps, float maxcost)
    {
        if (fps <= 0 || maxcost <= 0)
        {
            Singleton._fpsgap = 0;
            Singleton._maxcost = 0;
        }
        else
        {
            Singleton._fpsgap = 1.0f / fps;
            Singleton._maxcost = maxcost;
        }
    }

    /// <summary>
    /// Stop only sets flags, so the list is not modified during this loop.
    /// </summary>
    public static void StopAllCoroutineEx()
    {
        for (int i = 0; i < Singleton._crouts.Count; i++)
        {
            CoroutineEx cex = Singleton._crouts[i];
            cex.Stop();
        }
    }

    /// <summary>
    /// Matches by reference; a null custom stops nothing.
    /// </summary>
    public static void StopAllCustomCoroutineEx(object custom)
    {
        if (custom != null)
        {
            for (int i = 0; i < Singleton._crouts.Count; i++)
            {
                CoroutineEx cex = Singleton._crouts[i];
                if (cex.CustomObj == custom)
                    cex.Stop();
            }
        }
    }

    #endregion
}
