/*
 * Buffers trace-point events in memory and in PlayerPrefs, and periodically sends them to a
 * server. AddLog appends entries to one of three string slots in ppData, chosen by
 * ppSetting.logId, and moves to the next slot once the current one grows past the max length. Send
 * drains slots starting from ppSetting.sendId: over the RPC connection when connected, or through
 * the web API after enough failed attempts. OnTick, scheduled once per second by TraceStart, saves
 * dirty slots and settings, triggers sends by cooldown or entry count, and retries failed sends.
 * TraceStart must run first, because every public operation does nothing until it has loaded
 * settings and data and set isReady.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Game.Core.Form;
using Game.Form.Table;

namespace Game.Core.Util
{
    /// <summary>
    /// InvokeRepeating, IsInvoking and CancelInvoke, used by TraceStart and TraceStop, are
    /// inherited through the base class.
    /// </summary>
    public class TracePointer : Common.SingletonBase<TracePointer>
    {
        #region Member field

        // playerprefs key
        private const string TRACE_POINTER_PPDATA1 = "tracePointerPPData0";
        private const string TRACE_POINTER_PPDATA2 = "tracePointerPPData1";
        private const string TRACE_POINTER_PPDATA3 = "tracePointerPPData2";
        private const string TRACE_POINTER_SETTING = "tracePointerSetting";

        /// <summary>
        /// Keys for the per-point fallback table and the six define values, read by
        /// LoadLogSettingFromPlayerPrefs and LoadDefaultSettingFromPlayerPrefs.
        /// </summary>
        private const string TEACE_POINTER_BEYOND_DESIGN_SETTING = "tracePointerBeyondDesignSetting";
        private const string TEACE_POINTER_DEFAULT_VALUE = "tracePointerDefineValue";
        
        /// <summary>
        /// Stored in ppSetting.forceEnableStatus. A persisted DISABLE makes TraceStart refuse to
        /// run, ENABLE passed to SetForceEnableStatus starts tracing, and NONE leaves the running
        /// state as it is.
        /// </summary>
        public enum FORCE_ENABLE_STATUS
        {
            DISABLE = -1,
            NONE = 0,
            ENABLE = 1,
        }

        // ForceEnabled
        private PPSetting ppSetting = new PPSetting();
        /// <summary>
        /// Ring of three log buffers: ppSetting.logId picks the one being appended to and
        /// ppSetting.sendId the one to send next. The entries are created by LoadPlayerPrefsData,
        /// so the array holds nulls until TraceStart has run.
        /// </summary>
        private PPData[] ppData = new PPData[3] ;

        private bool DISABLE_IN_EDITOR = true;

        /// <summary>
        /// Fallback per-point flags used when no TracePointDesignTable is loaded, in the format
        /// LoadLogSettingFromPlayerPrefs parses: records split by '@', each made of three
        /// '#'-separated numbers.
        /// </summary>
        private string DEFAULT_BEYOND_DESIGN_SETTING = "1#1#1@2#1#1@3#1#0@4#1#0@5#1#0@6#1#1@7#1#1@8#1#0@9#1#0@10#1#0@11#1#0@12#1#1@13#1#1@14#1#1@15#1#1@201#2#0@202#2#0@203#2#0@204#2#0";
        /// <summary>
        /// The four maps share the same keys: one entry per point id in the fallback string, each
        /// map holding one flag parsed from that record.
        /// </summary>
        private System.Collections.Generic.Dictionary<int,bool> beyondDesignSettingLogEnable = new System.Collections.Generic.Dictionary<int, bool>();
        private System.Collections.Generic.Dictionary<int, bool> beyondDesignSettingLogTime = new System.Collections.Generic.Dictionary<int, bool>();
        private System.Collections.Generic.Dictionary<int, bool> beyondDesignSettingSendNow = new System.Collections.Generic.Dictionary<int, bool>();
        private System.Collections.Generic.Dictionary<int, bool> beyondDesignSettingLogParam = new System.Collections.Generic.Dictionary<int, bool>();
        /// <summary>
        /// Six comma-separated define values, in order: send cooldown, max slot length, max
        /// counter, auto-save interval, resend interval and send-fail retry count.
        /// </summary>
        private string DEFAULT_DEFAULT_VALUE = "300,300,100,10,60,600";
        #endregion

        #region DEFINE VALUE
        /// <summary>
        /// Thresholds are read through these properties. The backing fields start at the shown
        /// values and are replaced by LoadDefaultSettingFromPlayerPrefs or SetDefineValues; time
        /// values are compared against GetNowTime.
        /// </summary>
        private int DEFAULT_SEND_CD { get { return _DEFINE_SEND_LOG_CD;} }
        private int _DEFINE_SEND_LOG_CD = 300;

        private int DEFAULT_MAX_LENGTH { get { return _DEFINE_MAX_LENGTH; } }
        private int _DEFINE_MAX_LENGTH = 300;

        private int DEFAULT_MAX_COUNTER { get { return _DEFINE_MAX_COUNTER; } }
        private int _DEFINE_MAX_COUNTER = 100;

        private int DEFAULT_AUTO_SAVE_INTERVAL { get { return _DEFINE_AUTO_SAVE_INTERVAL; } }
        private int _DEFINE_AUTO_SAVE_INTERVAL = 10;

        // 1 mins
        private int DEFAULT_RESEND_INTERVAL {get{ return _DEFINE_RESEND_INTERVAL; }}
        private int _DEFINE_RESEND_INTERVAL = 60;

        /// <summary>
        /// Number of failed send attempts while disconnected before the data is sent through the
        /// web API instead.
        /// </summary>
        private int DEFAULT_SEND_FAIL_RETRY_TIMES { get { return _DEFINE_SEND_FAIL_RETRY_TIMES; } }
        private int _DEFINE_SEND_FAIL_RETRY_TIMES = 600;
        #endregion

        //===============================================================================
        public class PPData
        {
            /// <summary>
            /// One log buffer: data holds the comma-separated entries built by AddLog, and isDirty
            /// marks that the buffer must be written to PlayerPrefs on the next save.
            /// </summary>
            public string data;
            public bool isDirty;

            public PPData()
            {
            }
        }

        //===============================================================================

        #region PPSetting

        public class PPSetting
        {
            /// <summary>
            /// Serialized form of the six counters, in the order
            /// force,counter,nextSendTime,sendId,logId,failCounter. SetData rebuilds it whenever
            /// isDirty is set true, and SaveToPlayerPrefs persists this string.
            /// </summary>
            public string data;
            public bool _isDirty;

            /// <summary>
            /// Each of these fields is exposed by a property whose setter marks the object dirty
            /// only when the value actually changes, so data is rebuilt after every real change.
            /// </summary>
            private int _forceEnableStatus;
            private int _nowCounter;
            private int _nextSendTime;
            private int _sendId;
            private int _logId;
            private int _sendFailCounter;

            public PPSetting()
            {
            }

            public int forceEnableStatus
            {
                get { return _forceEnableStatus; }
                set
                {
                    if (_forceEnableStatus == value)
                        return;
                    isDirty = true;
                    _forceEnableStatus = value;
                }
            }

            public int nowCounter
            {
                get { return _nowCounter; }
                set
                {
                    if (_nowCounter == value)
                        return;
                    isDirty = true;
                    _nowCounter = value;
                }
            }

            public int nextSendTime
            {
                get { return _nextSendTime; }
                set
                {
                    if (_nextSendTime == value)
                        return;
                    isDirty = true;
                    _nextSendTime = value;
                }
            }

            public int sendId
            {
                get { return _sendId; }
                set
                {
                    if (_sendId == value)
                        return;
                    isDirty = true;
                    _sendId = value;
                }
            }

            public int logId
            {
                get { return _logId; }
                set
                {
                    if (_logId == value)
                        return;
                    isDirty = true;
                    _logId = value;
                }
            }

            public int sendFailCounter
            {
                get { return _sendFailCounter; }
                set
                {
                    if (_sendFailCounter == value)
                        return;
                    isDirty = true;
                    _sendFailCounter = value;
                }
            }


            /// <summary>
            /// Setting true also rebuilds data through SetData; setting false only clears the flag,
            /// which SaveToPlayerPrefs does after writing.
            /// </summary>
            public bool isDirty
            {
                get
                {
                    return _isDirty;
                }
                set
                {
                    _isDirty = value;
                    if (_isDirty)
                    {
                        SetData();
                    }
                }
            }

            /// <summary>
            /// Parses the six-field string written by SetData. All fields are zeroed first, so a
            /// short or malformed input keeps the fields parsed before the failure and leaves the
            /// rest at zero; the error is logged, not thrown. The assignments bypass the property
            /// setters, so data is not rebuilt here.
            /// </summary>
            public void LoadData(string input)
            {
                _forceEnableStatus = 0;
                _nowCounter = 0;
                _nextSendTime = 0;
                _sendId = 0;
                _logId = 0;
                _sendFailCounter = 0;

                try
                {
						string[] v = input.Split(',');
						// _isDirty is cleared only after Split succeeds; a null input throws
						// before reaching this line.
						_isDirty = false;
						_forceEnableStatus = System.Convert.ToInt32(v[0]);
						_nowCounter = System.Convert.ToInt32(v[1]);
						_nextSendTime = System.Convert.ToInt32(v[2]);
						_sendId = System.Convert.ToInt32(v[3]);
						_logId = System.Convert.ToInt32(v[4]);
						_sendFailCounter = System.Convert.ToInt32(v[5]);
                }
                catch (Exception e)
                {
                    string msg = string.Format("{0}\nstack= {1}",
                                               e.Message,
                                               e.StackTrace);
                    TracePointer.LogError(msg);
                }
            }

            /// <summary>
            /// Resets either slot index to 0 when it reaches 3, the size of ppData, then formats
            /// the six fields in the order LoadData reads them.
            /// </summary>
            public void SetData()
            {
                if (_sendId >= 3)
                {
                    TitanUtil.Log.Warn("*** TracePointer.sendId>=3!!");
                    _sendId = 0;
                }

                if (_logId >= 3)
                {
                    TitanUtil.Log.Warn("*** TracePointer.logId>=3!!");
                    _logId = 0;
                }
                data = string.Format("{0},{1},{2},{3},{4},{5}",
                    _forceEnableStatus.ToString(),
                    _nowCounter.ToString(),
                    _nextSendTime.ToString(),
                    sendId.ToString(),
                    logId.ToString(),
                    sendFailCounter.ToString());
            }
        }

        #endregion

        #region private function
        /// <summary>
        /// Writes the current define values, the three slot strings and the setting string to the
        /// warning log as one message.
        /// </summary>
        private void Dump()
        {
            string s = string.Empty;
            s = string.Format("[Default]:{0},{1},{2},{3},{4},{5}", 
                DEFAULT_SEND_CD,
                DEFAULT_MAX_LENGTH,
                DEFAULT_MAX_COUNTER,
                DEFAULT_AUTO_SAVE_INTERVAL,
                DEFAULT_RESEND_INTERVAL,
                DEFAULT_SEND_FAIL_RETRY_TIMES
                );
            s += "\nppData0:"+ppData[0].data;
            s += "\nppData1:" + ppData[1].data;
            s += "\nppData2:" + ppData[2].data;
            s += "\nppSetting:" + ppSetting.data;
            LogWarn(s);
        }

        /// <summary>
        /// Rebuilds the four fallback flag maps from PlayerPrefs, or from
        /// DEFAULT_BEYOND_DESIGN_SETTING when the key is absent. A parse failure or a duplicate
        /// point id (Dictionary.Add throws) clears all four maps. AddLog then treats every point as
        /// disabled while no design table exists.
        /// </summary>
        private void LoadLogSettingFromPlayerPrefs()
        {
            try
            {
                beyondDesignSettingLogEnable.Clear();
                beyondDesignSettingLogTime.Clear();
                beyondDesignSettingSendNow.Clear();
                beyondDesignSettingLogParam.Clear();
                string input = UnityEngine.PlayerPrefs.GetString(TEACE_POINTER_BEYOND_DESIGN_SETTING, DEFAULT_BEYOND_DESIGN_SETTING);
                if (!string.IsNullOrEmpty(input))
                {
                    string[] record_arry = input.Split('@');
                    for (int i = 0; i < record_arry.Length; i++)
                    {
                        // Example record '7#2#3': pointId is 7. The middle value 2 gives enable
                        // true and sendNow true. The last value 3 is odd, so logTime is true, and
                        // 3 is above 1, so logParam is false. A middle value of 0 disables the
                        // point, and any nonzero value other than 2 enables it without an
                        // immediate send.
                        string[] field_arry =record_arry[i].Split('#');
                        int pointId = System.Convert.ToInt32(field_arry[0]);
                        bool tmp =!(System.Convert.ToInt32(field_arry[1]) == 0);
                        bool tmp2 = System.Convert.ToInt32(field_arry[1]) == 2;
                        bool tmp3 = (System.Convert.ToInt32(field_arry[2]) % 2 == 1);
                        bool tmp4 = System.Convert.ToInt32(field_arry[2]) <= 1;
                        beyondDesignSettingLogEnable.Add(pointId, tmp);
                        beyondDesignSettingLogTime.Add(pointId, tmp3);
                        beyondDesignSettingSendNow.Add(pointId, tmp2);
                        beyondDesignSettingLogParam.Add(pointId, tmp4);
                    }
                }
            }
            catch (System.Exception ex)
            {
                string msg = string.Format("{0}\nstack= {1}",
                                           ex.Message,
                                           ex.StackTrace);
                LogError(msg);
                beyondDesignSettingLogEnable.Clear();
                beyondDesignSettingLogTime.Clear();
                beyondDesignSettingSendNow.Clear();
                beyondDesignSettingLogParam.Clear();
            }
        }

        /// <summary>
        /// Loads the six define values. All are parsed into locals first, so a malformed or short
        /// string changes none of the fields. The values are not range-checked.
        /// </summary>
        private void LoadDefaultSettingFromPlayerPrefs()
        {
            try
            {
                string input = UnityEngine.PlayerPrefs.GetString(TEACE_POINTER_DEFAULT_VALUE, DEFAULT_DEFAULT_VALUE);
                if (!string.IsNullOrEmpty(input))
                {
                    string[] field_arry = input.Split(',');
                    int _DEFINE_SEND_LOG_CD = System.Convert.ToInt32(field_arry[0]);
                    int _DEFINE_MAX_LENGTH = System.Convert.ToInt32(field_arry[1]);
                    int _DEFINE_MAX_COUNTER = System.Convert.ToInt32(field_arry[2]);
                    int _DEFINE_AUTO_SAVE_INTERVAL = System.Convert.ToInt32(field_arry[3]);
                    int _DEFINE_RESEND_INTERVAL = System.Convert.ToInt32(field_arry[4]);
                    int _DEFINE_SEND_FAIL_RETRY_TIMES = System.Convert.ToInt32(field_arry[5]);
                    
                      this._DEFINE_SEND_LOG_CD = _DEFINE_SEND_LOG_CD;
                      this._DEFINE_MAX_LENGTH = _DEFINE_MAX_LENGTH;
                      this._DEFINE_MAX_COUNTER = _DEFINE_MAX_COUNTER;
                      this._DEFINE_AUTO_SAVE_INTERVAL = _DEFINE_AUTO_SAVE_INTERVAL;
                      this._DEFINE_RESEND_INTERVAL = _DEFINE_RESEND_INTERVAL;
                      this._DEFINE_SEND_FAIL_RETRY_TIMES = _DEFINE_SEND_FAIL_RETRY_TIMES;
                }
            }
            catch (System.Exception ex)
            {
                string msg = string.Format("{0}\nstack= {1}",
                                           ex.Message,
                                           ex.StackTrace);
                LogError(msg);
            }
        }

        /// <summary>
        /// Creates fresh slot objects and fills them from PlayerPrefs (empty when a key is absent),
        /// then reloads the setting string. It clamps sendId and logId into 0..2 so later indexing
        /// of ppData stays in range; clamping goes through the property setters and so marks the
        /// setting dirty. Setting isReady last is what enables AddLog, Send, OnTick and saving.
        /// </summary>
        private void LoadPlayerPrefsData()
        {
            for (int i = 0; i < ppData.Length; ++i)
            {
                ppData[i] = new PPData();
                ppData[i].isDirty = false;
            }

            ppData[0].data = PlayerPrefs.GetString(TRACE_POINTER_PPDATA1, string.Empty);
            ppData[1].data = PlayerPrefs.GetString(TRACE_POINTER_PPDATA2, string.Empty);
            ppData[2].data = PlayerPrefs.GetString(TRACE_POINTER_PPDATA3, string.Empty);

            string plData = PlayerPrefs.GetString(TRACE_POINTER_SETTING, "0,0,0,0,0,0");
            ppSetting = new PPSetting();
            ppSetting.LoadData(plData);

            if (ppSetting.sendId >= ppData.Length)
            {
                ppSetting.sendId = 0;
            }

            if (ppSetting.logId >= ppData.Length)
            {
                ppSetting.logId = 0;
            }

            if (ppSetting.sendId < 0)
            {
                ppSetting.sendId = 0;
            }

            if (ppSetting.logId < 0)
            {
                ppSetting.logId = 0;
            }

            isReady = true;
        }

        /// <summary>
        /// isStart is set at the beginning of TraceStart, but isReady only after
        /// LoadPlayerPrefsData finishes; every public operation requires both.
        /// </summary>
        private bool isStart;
        private bool isReady;
        /// <summary>
        /// Next auto-save and resend times used by OnTick; 0 means not yet scheduled. TraceStop
        /// does not reset them.
        /// </summary>
        private int nextSaveTime;
        private int nextResendTime;

        /// <summary>
        /// Sends when the cooldown has passed or enough entries are pending. Example with a
        /// cooldown of 300: now 1000 against nextSendTime 900 re-arms nextSendTime to 1300 and
        /// sends. The counter check can trigger a send before the cooldown runs out.
        /// </summary>
        private void CheckAndSend()
        {
            int now = GetNowTime();

            bool needSend = false;

            if (now >= ppSetting.nextSendTime)
            {
                ppSetting.nextSendTime = now + DEFAULT_SEND_CD;
                needSend = true;
            }

            if (ppSetting.nowCounter >= DEFAULT_MAX_COUNTER)
            {
                needSend = true;
            }

            if (needSend)
            {
                Send();
            }
        }

        /// <summary>
        /// Local timestamp used for all scheduling; GetServerTime supplies the adjusted time that
        /// AddLog writes into entries.
        /// </summary>
        private int GetNowTime()
        {
            return Game.Common.GameTime.instance.GetNowTimeStamp();
        }

        private int GetServerTime()
        {
            return Game.Common.GameTime.instance.GetAdjustTime();
        }

        private bool IsConnected()
        {
            return SolbeNix.StackCore.Instance.IsConnected;
        }

        private void LogDebug(string fmt, params object[] args)
        {
            DebugTracer.Debug(DebugTracer.KEY_TRACEPOINTER, fmt, args);
        }

        private void LogWarn(string fmt, params object[] args)
        {
            DebugTracer.Warn(DebugTracer.KEY_TRACEPOINTER, fmt, args);
        }

        public static void LogError(string fmt, params object[] args)
        {
            DebugTracer.Error(DebugTracer.KEY_TRACEPOINTER, fmt, args);
        }

        private TracePointDesignTable GetDesignTable()
        {
            return DesignTableManager.Instance.GetDesignTable<TracePointDesignTable>();
        }

        /// <summary>
        /// Sends one slot, normally ppData[sendId]. If that slot is empty it jumps to the slot
        /// being logged to, and returns when that one is empty too. When connected, the slot goes
        /// over RPC and is cleared. When not connected, only the failure counter rises; once it
        /// reaches DEFAULT_SEND_FAIL_RETRY_TIMES the slot goes through the web API and is cleared.
        /// Any exception resets both indexes to slot 0.
        /// </summary>
        private void Send()
        {
            if (!isStart ||
                !isReady)
            {
                return;
            }

            try
            {
                if (ppData[ppSetting.sendId].data.Length == 0)
                {
                    ppSetting.sendId = ppSetting.logId;
                    if (ppData[ppSetting.sendId].data.Length == 0)
                    {
                        return;
                    }
                }

                LogDebug("===== SEND ==== sendId=" + ppSetting.sendId +
                    ", logId=" + ppSetting.logId +
                    ", data=" + ppData[ppSetting.sendId].data
                    );

                if (!IsConnected())
                {
                    ppSetting.sendFailCounter++;
                    LogWarn("===== SEND ==== fail....counter=" + ppSetting.sendFailCounter);
                    if (ppSetting.sendFailCounter>= DEFAULT_SEND_FAIL_RETRY_TIMES)
                    {
                        string sendMsg = ppData[ppSetting.sendId].data;
                        SendUDP(sendMsg);
                        ClearSendData();
                    }
                }
                else
                {
                    string sendMsg = ppData[ppSetting.sendId].data;
                    SendTCP(sendMsg);
                    ClearSendData();
                }
            }
            catch (Exception e)
            {
                string msg = string.Format("Send fail --- sendId={0}, logId={1}, error={2}\nstack= {3}",
                        ppSetting.sendId,
                        ppSetting.logId,
                        e.Message,
                        e.StackTrace);
                LogError(msg);
                ppSetting.sendId = 0;
                ppSetting.logId = 0;
            }
        }

        /// <summary>
        /// Reached only after repeated send failures while disconnected.
        /// </summary>
        private void SendUDP(string msg)
        {
            LogDebug("SendUDP");
            //如果UDP方式连接web服务器发送，需要调用打点SendLog的web接口
            Game.Conf.Setup.WebGameApis.TracePointerLog2Web(msg);
        }

        private void SendTCP(string msg)
        {
            LogDebug("SendTCP");
            //TCP连接状态下，通过tcp连接与服务器通过message传输
            Game.RpcImplement.RpcSender.ClientTracePoint(msg);
        }

        /// <summary>
        /// Empties the slot just sent, resets the counters and the cooldown, then walks the ring
        /// toward logId. Example with sendId 0, logId 2 and slots 0 and 1 full: slot 0 is cleared
        /// and sendId becomes 1, which is not empty, so Send runs again and clears it. sendId then
        /// reaches 2, which equals logId, and Send runs once more, sending slot 2 only if it holds
        /// data. The recursion ends once sendId equals logId.
        /// </summary>
        private void ClearSendData()
        {
            ppSetting.sendFailCounter = 0;
            ppSetting.nowCounter = 0;
            ppSetting.nextSendTime = GetNowTime() + DEFAULT_SEND_CD;
            ppData[ppSetting.sendId].data = string.Empty;
            ppData[ppSetting.sendId].isDirty = true;

            if (ppSetting.sendId != ppSetting.logId)
            {
                ppSetting.sendId++;
                if (ppSetting.sendId >= ppData.Length)
                {
                    ppSetting.sendId = 0;
                }

                // When the next slot is empty and is not the logging slot, sendId jumps straight
                // to logId instead of sending.
                if (ppSetting.sendId != ppSetting.logId &&
                    ppData[ppSetting.sendId].data.Length == 0)
                {
                    ppSetting.sendId = ppSetting.logId;
                }
                else
                {
                    Send();
                }
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Stops the per-second tick and clears both flags, so AddLog, Send and saving do nothing
        /// until TraceStart. The next TraceStart replaces the in-memory slots with what PlayerPrefs
        /// holds.
        /// </summary>
        public void TraceStop()
        {
            isStart = false;
            isReady = false;

            if (IsInvoking("OnTick"))
            {
                CancelInvoke("OnTick");
            }
        }

        /// <summary>
        /// Loads the fallback flags, then the define values, then the slots and settings; only the
        /// last step sets isReady. A persisted DISABLE status undoes the start. Otherwise OnTick
        /// runs at once and then every second. Calling this again while started does nothing.
        /// </summary>
        public void TraceStart()
        {
            if (isStart)
            {
                LogDebug("TracePointer is already start!");
                return;
            }

            isStart = true;
            isReady = false;
            LoadLogSettingFromPlayerPrefs();
            LoadDefaultSettingFromPlayerPrefs();
            LoadPlayerPrefsData();

            if (ppSetting.forceEnableStatus == (int)FORCE_ENABLE_STATUS.DISABLE)
            {
                LogWarn("TracePointer disable by force_enable flag!");
                isStart = false;
                isReady = false;
                return;
            }

            InvokeRepeating("OnTick", 0.0f, 1.0f);
        }

        /// <summary>
        /// Reloads the setting from PlayerPrefs instead of using the in-memory one, stores the new
        /// status and writes the string back at once, without PlayerPrefs.Save. SetData is called
        /// explicitly because the setter rebuilds data only when the status changes, and LoadData
        /// never builds it. DISABLE stops tracing, ENABLE starts it (no effect when already
        /// started), and NONE only stores the value.
        /// </summary>
        public void SetForceEnableStatus(int status)
        {
            ppSetting = new PPSetting();
            string plData = PlayerPrefs.GetString(TRACE_POINTER_SETTING, "0,0,0,0,0,0");
            ppSetting.LoadData(plData);
            ppSetting.forceEnableStatus = status;
            ppSetting.isDirty = false;
            ppSetting.SetData();
            PlayerPrefs.SetString(TRACE_POINTER_SETTING, ppSetting.data);

            if (status == (int)FORCE_ENABLE_STATUS.DISABLE)
            {
                TraceStop();
            }
            else if (status == (int)FORCE_ENABLE_STATUS.ENABLE)
            {
                TraceStart();
            }
        }

        /// <summary>
        /// Replaces all six define values unless they sum to zero (for example all zeros), in which
        /// case the current values stay. A later TraceStart reloads the values from PlayerPrefs and
        /// overwrites these.
        /// </summary>
        public void SetDefineValues(int sendLogCD,int maxLength,int maxCounter,int autoSaveInterval,int resendInterval,int sendFailRetryTimes)
        {
            if (sendLogCD + maxLength + maxCounter + autoSaveInterval + resendInterval + sendFailRetryTimes == 0)
            {
                return;
            }
            _DEFINE_SEND_LOG_CD = sendLogCD;
            _DEFINE_MAX_LENGTH = maxLength;
            _DEFINE_MAX_COUNTER = maxCounter;
            _DEFINE_AUTO_SAVE_INTERVAL = autoSaveInterval;
            _DEFINE_RESEND_INTERVAL = resendInterval;
            _DEFINE_SEND_FAIL_RETRY_TIMES = sendFailRetryTimes;
        }

        /// <summary>
        /// Saving must come first, because SaveToPlayerPrefs does nothing once TraceStop has
        /// cleared isStart and isReady, and TraceStart reloads the slots from PlayerPrefs.
        /// </summary>
        public void ResetAndRestart()
        {
            SaveToPlayerPrefs();
            TraceStop();
            TraceStart();
        }

        /// <summary>
        /// Writes each dirty slot and the dirty setting string under its key and clears their
        /// flags. PlayerPrefs.Save is called only when something was written.
        /// </summary>
        private void SaveToPlayerPrefs()
        {
            if (!isStart ||
                !isReady)
            {
                return;
            }

            bool needWrite = false;

            if (ppData[0].isDirty)
            {
                needWrite = true;
                ppData[0].isDirty = false;
                PlayerPrefs.SetString(TRACE_POINTER_PPDATA1, ppData[0].data);
            }
            if (ppData[1].isDirty)
            {
                needWrite = true;
                ppData[1].isDirty = false;
                PlayerPrefs.SetString(TRACE_POINTER_PPDATA2, ppData[1].data);
            }
            if (ppData[2].isDirty)
            {
                needWrite = true;
                ppData[2].isDirty = false;
                PlayerPrefs.SetString(TRACE_POINTER_PPDATA3, ppData[2].data);
            }

            if (ppSetting.isDirty)
            {
                needWrite = true;
                ppSetting.isDirty = false;
                PlayerPrefs.SetString(TRACE_POINTER_SETTING, ppSetting.data);
            }

            if (needWrite)
            {
                LogDebug("write data to PlayerPrefs!!");
                PlayerPrefs.Save();
            }
        }

        //默认1秒钟被外部调用(注:不是游戏中实时时间)
        public void OnTick()
        {
            // Each tick saves on the auto-save interval, checks the send cooldown and counter, and
            // retries a send on the resend interval only when an earlier send failed. The first
            // tick only schedules the save and resend times, so neither fires before one full
            // interval has passed.
            if (!isStart ||
                !isReady)
            {
                return;
            }

            int nowTime = GetNowTime();

            if (nextSaveTime == 0)
            {
                nextSaveTime = nowTime + DEFAULT_AUTO_SAVE_INTERVAL;
            }

            if (nowTime >= nextSaveTime)
            {
                nextSaveTime = nowTime + DEFAULT_AUTO_SAVE_INTERVAL;
                SaveToPlayerPrefs();
            }

            CheckAndSend();

            if (nextResendTime == 0)
            {
                nextResendTime = nowTime + DEFAULT_RESEND_INTERVAL;
            }

            if (nowTime >= nextResendTime)
            {
                nextResendTime = nowTime + DEFAULT_RESEND_INTERVAL;
                if (ppSetting.sendFailCounter != 0)
                {
                    Send();
                }
            }
        }

        /// <summary>
        /// Appends one entry for pointId to the slot at logId. The flags come from the design
        /// table, or from the fallback maps when the table is absent, where an unknown id stays
        /// disabled. Example: empty slot, point 12, server time 5000 and pars 'a:b,c' give
        /// '12:5000@a_b__c'; without time logging the entry is '12:a_b__c', and later entries start
        /// with ','. Colons and commas in pars are replaced so they cannot clash with the
        /// separators.
        /// </summary>
        public void AddLog(int pointId, string pars = null)
        {
            if (!isStart ||
                !isReady)
            {
                return;
            }

            try
            {
                bool enable = false;
                bool send_immediately = false;
                bool log_time = false;
                bool needParm = false;
                TracePointDesignTable designTable = GetDesignTable();
                if (designTable == null)
                {
                    if (beyondDesignSettingLogEnable.ContainsKey(pointId))
                    {
                        enable = beyondDesignSettingLogEnable[pointId];
                        log_time = beyondDesignSettingLogTime[pointId];
                        send_immediately = beyondDesignSettingSendNow[pointId];
                        needParm = beyondDesignSettingLogParam[pointId];
                    }
                }
                else
                {
                    enable = designTable.CheckEnable(pointId);
                    log_time = designTable.CheckLogTime(pointId);
                    send_immediately = designTable.CheckSendImmediate(pointId);
                    needParm = designTable.CheckLogParam(pointId);
                }

                if (!enable)
                {
                    return;
                }

                // Forces an immediate send. The cooldown is expired, and the fail counter is set
                // to the retry limit, so a disconnected attempt already passes the limit and the
                // data goes through the web API.
                if (send_immediately)
                {
                    ppSetting.nextSendTime = GetNowTime();
                    ppSetting.sendFailCounter = DEFAULT_SEND_FAIL_RETRY_TIMES;
                }

                ppSetting.nowCounter++;

                string logInfo = string.Empty;
                string logTime = string.Empty;

                if (ppData[ppSetting.logId].data.Length != 0)
                {
                    logInfo = ",";
                }

                logInfo += pointId.ToString();

                if (log_time)
                {
                    logTime = ":" + GetServerTime().ToString();
                }

                if (pars != null && needParm)
                {
                    if (logTime.Length == 0)
                    {
                        logTime = ":";
                    }
                    else
                    {
                        logTime += "@";
                    }
                    string par_Colon2Underscore = pars.Replace(":", "_");
                    string par_Comma2DoubleUnderscore = par_Colon2Underscore.Replace(",", "__");
                    logTime += par_Comma2DoubleUnderscore;
                }

                if (logTime.Length != 0)
                {
                    logInfo += logTime;
                }
                LogWarn("AddLog:"+logInfo);
                ppData[ppSetting.logId].data += logInfo;
                ppData[ppSetting.logId].isDirty = true;

                // need switch
                if (ppData[ppSetting.logId].data.Length >= DEFAULT_MAX_LENGTH)
                {
                    // The full slot stays queued for sending and logging moves to the next slot in
                    // the ring; Send starts from sendId, which may point to an older slot.
                    ppSetting.logId++;
                    if (ppSetting.logId >= ppData.Length)
                    {
                        ppSetting.logId = 0;
                    }
                    Send();
                }
                else
                {
                    CheckAndSend();
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so an error while tracing never reaches the
                // caller.
                TitanUtil.Log.Warn("in try-catch : key=" + pointId + "\nmsg=" + e.Message + "\nstack=" + e.StackTrace);
            }
        }
        #endregion

    
        }
}
