/*
 * Tracks named input locks on UICamera event layers. Each key goes into one manager-wide key list
 * and into per-camera, per-layer records. A layer's bit is cleared from the camera's
 * eventReceiverMask while any key holds it, and set again once the last key is released. System,
 * System_UI and System_UI2 act on the single camera given to SetGlobalCamera; UI and UI_Depth_1
 * act on every camera gathered by AddCameraByScene. Public Lock/Unlock methods write optional
 * history and call the Inner variants, which update keys and cameras, schedule a delayed dump, and
 * refresh the lock panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Game.Core.Common;
using Game.Common;
using Game.Core.Scene;

namespace Game.Project.Manager
{
    public sealed class LockManager : SingletonBase<LockManager>
    {
        /// <summary>
        /// Debug switch read by SetUILockInfo and DumpAll; when false, the lock panel's label is
        /// not updated, though the panel can still be hidden.
        /// </summary>
        private bool _enableUIPanel;
        /// <summary>
        /// Cameras for the UI and UI_Depth_1 layers, one entry per UICamera; entries whose camera
        /// was destroyed are pruned lazily by RemoveMissingCamera.
        /// </summary>
        private List<CameraInfo> _cameraList;
        /// <summary>
        /// Camera for the System, System_UI and System_UI2 layers; while null, the Inner
        /// global/system methods only record the key.
        /// </summary>
        private CameraInfo _globalCamera;
        /// <summary>
        /// Manager-wide key list shared by every layer: a key appears once however many layers it
        /// locks, and unlocking it on any one layer removes it here.
        /// </summary>
        private List<string> _lockKeyList;
        /// <summary>
        /// Deadline, in GetAdjustTime units, before which CoShowLog keeps waiting; each DelayDump
        /// moves it forward.
        /// </summary>
        private int _showLogTime;
        /// <summary>
        /// True while a CoShowLog coroutine is waiting, so that DelayDump starts at most one at a
        /// time.
        /// </summary>
        private bool _startDealyLogCo;
        /// <summary>
        /// Set by DelayDump and cleared by DumpAll, so a dump is only rebuilt after some lock state
        /// changed.
        /// </summary>
        private bool _isDumpChange;
        private string _dumpInfo;
        private bool _logHistoryEnable;

        public bool ENABLE_UI_PANEL
        {
            get
            {
                return _enableUIPanel;
            }
            set
            {
                _enableUIPanel = value;
            }
        }

        // manager
        private void SetUILockInfo()
        {
            // Shows the panel only when keys are held and ENABLE_UI_PANEL is on. Its label here is
            // the dump text alone, whereas DumpAll labels it with GetLockInfo, which also includes
            // the key list.
            if (SceneGlobal.Instance.PanelLockInfo == null)
                return;

            // With no keys held, the panel is hidden even when ENABLE_UI_PANEL is off.
            if (_lockKeyList.Count == 0)
            {
                SceneGlobal.Instance.PanelLockInfo.Hide();
                return;
            }

            if (ENABLE_UI_PANEL == false)
            {
                return;
            }

            // _dumpInfo may still be the "not ready" text until the delayed dump has run.
            SceneGlobal.Instance.PanelLockInfo.SetLabel(_dumpInfo);
            SceneGlobal.Instance.PanelLockInfo.Show();
        }

        // monobehaviour
        private void Awake()
        {
            // All lock calls use these lists, so the component must have run Awake before any Lock
            // or Unlock method is called.
            _cameraList = new List<CameraInfo>();
            _lockKeyList = new List<string>();
           
        }

        // inner method

        private bool HasCameraInfo(UICamera cameraScript)
        {
            // Linear search by camera component; used so the same UICamera is never registered
            // twice.
            for (int i = 0; i < _cameraList.Count; i++)
            {
                if (_cameraList[i].cameraScript == cameraScript)
                {
                    return true;
                }
            }
            return false;
        }

        private bool AddCameraInfo(UICamera cameraScript, string name, int id)
        {
            // Registering the same scene twice through AddCameraByScene therefore adds nothing
            // new.
            if (HasCameraInfo(cameraScript))
            {
                return false;
            }

            CameraInfo info = new CameraInfo(cameraScript, name, id);
            _cameraList.Add(info);
            return true;
        }

        // 清除已經被Destroy 的Camera
        private void RemoveMissingCamera()
        {
            for (int i = 0; i < _cameraList.Count; i++)
            {
                CameraInfo info = _cameraList[i];

                // Unity's overloaded == reports a destroyed UICamera as null, which is how removed
                // cameras are detected here.
                if (info.cameraScript == null)
                {
                    TitanUtil.Log.Debug("find missing camera[{0}], remove it.", info.sceneName);
                    _cameraList.RemoveAt(i);
                    // Steps back because RemoveAt shifted the next entry into index i; without
                    // this, a destroyed camera right after another would be skipped.
                    --i;
                }
            }
        }

        // ====unlock fun

        private void LockWithKey(string key)
        {
            // Duplicate locks with one key collapse into a single entry, so one unlock clears that
            // key no matter how often it was locked.
            if (_lockKeyList.Contains(key) == false)
            {
                _lockKeyList.Add(key);
            }
        }

        /// <summary>
        /// LockWithKey never stores duplicates, so removing the first match found removes the key
        /// entirely.
        /// </summary>
        private void UnlockWithKey(string key)
        {
            for (int i = _lockKeyList.Count - 1; i >= 0; i--)
            {
                if (string.Equals(_lockKeyList[i], key))
                {
                    _lockKeyList.RemoveAt(i);
                    break;
                }
            }

            if (_lockKeyList.Count == 0)
            {
                // Only written when history is enabled, since AddLogHistory returns early
                // otherwise; it also fires when the key was not found and the list was already
                // empty.
                AddLogHistory("list is empty!!");
            }
        }

        
        /// <summary>
        /// Produces a key count line followed by one key per line.
        /// </summary>
        private string GetLockList()
        {
            // With keys A and B this yields "KeyCount:2\nA\nB\n".
            string info = string.Format("KeyCount:{0}\n", _lockKeyList.Count);
            for (int i = 0; i < _lockKeyList.Count; i++)
            {
                info += _lockKeyList[i] + "\n";
            }
            return info;
        }

        // 檢查解鎖狀況
        private void CheckAndUnlockTween()
        {
            // collect error key list
            List<string> errorKeyList = new List<string>();
            // Matches are collected into a separate list first because the inner unlocks below
            // remove entries from _lockKeyList.
            for (int i = 0; i < _lockKeyList.Count; i++)
            {
                string key = _lockKeyList[i];
                // Case-sensitive substring test: any held key with "Tween" anywhere in it counts
                // as stuck once the delay has passed.
                if (key.Contains("Tween"))
                {
                    errorKeyList.Add(key);
                }
            }


            // print error
            if (errorKeyList.Count > 0)
            {
                string error_info = "[!!] some Tween didn't unlock, unlock it!!\n";
                for (int i = 0; i < errorKeyList.Count; i++)
                {
                    string key = errorKeyList[i];
                    error_info += key + "\n";
                }
                TitanUtil.Log.Warn(error_info);

                for (int i = 0; i < errorKeyList.Count; i++)
                {
                    string key = errorKeyList[i];
                    // Released on the System, System_UI, UI and UI_Depth_1 layers; System_UI2 is
                    // not touched here.
                    InnerUnlockGlobal(key);
                    InnerUnlockSystemUI(key);
                    InnerUnlockUI(key);
                    InnerUnlockUIDepth1(key);
                }
                ShowLogHistory();
            }
        }
        // ============

        private void InnerLockGlobal(string key)
        {
            // The key is recorded even when no global camera has been set yet, in which case no
            // layer is touched and no dump is scheduled.
            LockWithKey(key);

            if (_globalCamera == null)
                return;

            // layer:System
            _globalCamera.LockLayer(key, LayerMask.GetMask(LayerName.SYSTEM));

            // DelayDump marks the dump stale; SetUILockInfo then shows the panel with the
            // placeholder text until the delayed dump replaces it.
            DelayDump();
            SetUILockInfo();
        }

        private void InnerUnlockGlobal(string key)
        {
            UnlockWithKey(key);

            // The key is removed from the manager's list before this check, so with no global
            // camera only the list changes.
            if (_globalCamera == null)
                return;

            // layer:System
            _globalCamera.UnlockLayer(key, LayerMask.GetMask(LayerName.SYSTEM));

            DelayDump();
            SetUILockInfo();
        }


        private void InnerLockSystemUI(string key)
        {
            LockWithKey(key);
            if (_globalCamera == null)
                return;

            // Same pattern as the global lock, but on the System_UI layer of the global camera.
            _globalCamera.LockLayer(key, LayerMask.GetMask(LayerName.SYSTEM_UI));

            DelayDump();
            SetUILockInfo();
        }

        private void InnerUnlockSystemUI(string key)
        {
            UnlockWithKey(key);

            if (_globalCamera == null)
                return;

            _globalCamera.UnlockLayer(key, LayerMask.GetMask(LayerName.SYSTEM_UI));

            DelayDump();
            SetUILockInfo();
        }


        private void InnerLockSystemUI2(string key)
        {
            LockWithKey(key);
            if (_globalCamera == null)
                return;

            // Same pattern again, for the System_UI2 layer of the global camera.
            _globalCamera.LockLayer(key, LayerMask.GetMask(LayerName.SYSTEM_UI2));

            DelayDump();
            SetUILockInfo();
        }

        private void InnerUnlockSystemUI2(string key)
        {
            UnlockWithKey(key);

            if (_globalCamera == null)
                return;

            _globalCamera.UnlockLayer(key, LayerMask.GetMask(LayerName.SYSTEM_UI2));

            DelayDump();
            SetUILockInfo();
        }

        private void InnerLockUI(string key)
        {
            // Destroyed cameras are dropped before the loop so that LockLayer never touches a
            // destroyed UICamera.
            RemoveMissingCamera();
            LockWithKey(key);

            for (int i = 0; i < _cameraList.Count; i++)
            {
                // Every registered scene camera gets the key on its UI layer; the global camera is
                // not included.
                _cameraList[i].LockLayer(key, LayerMask.GetMask(LayerName.UI));
            }

            DelayDump();
            SetUILockInfo();
        }

        private void InnerUnlockUI(string key)
        {
            // Pruning before the loop avoids calling UnlockLayer on a destroyed camera, whose
            // eventReceiverMask would be read in UnlockLayer.
            RemoveMissingCamera();
            UnlockWithKey(key);
            
            
            for (int i = 0; i < _cameraList.Count; i++)
            {
                _cameraList[i].UnlockLayer(key, LayerMask.GetMask(LayerName.UI));
            }

            DelayDump();
            SetUILockInfo();
        }

        private void InnerLockUIDepth1(string key)
        {
            RemoveMissingCamera();
            LockWithKey(key);

            for (int i = 0; i < _cameraList.Count; i++)
            {
                // Same per-camera pass as InnerLockUI, on the UI_Depth_1 layer.
                _cameraList[i].LockLayer(key, LayerMask.GetMask(LayerName.UI_DEPTH_1));
            }            

            DelayDump();
            SetUILockInfo();
        }

        private void InnerUnlockUIDepth1(string key)
        {
            RemoveMissingCamera();
            UnlockWithKey(key);

            for (int i = 0; i < _cameraList.Count; i++)
            {
                // A camera only reopens UI_Depth_1 once this removes the last key it holds for
                // that layer.
                _cameraList[i].UnlockLayer(key, LayerMask.GetMask(LayerName.UI_DEPTH_1));
            }    

            DelayDump();
            SetUILockInfo();
        }

        // 打開lockmanager 的debug history, 可以印出全部層 key 順序
        public bool LogHistoryEnable
        {
            get
            {
                return _logHistoryEnable;
            }
            set
            {
                // Turning history on or off clears the old entries, so a new session never mixes
                // with stale ones.
                if (value != _logHistoryEnable)
                {
                    _logHistory.Clear();
                }
                _logHistoryEnable = value;
            }
        }

        // 顯示dump info
        private string GetDumpInfo()
        {
            return _dumpInfo;
        }

        // 把現在想要看的資訊 dump 出來
        private void DumpAll()
        {
            // Skips rebuilding when nothing has changed since the last dump.
            if (_isDumpChange == false)
            {
                return;
            }

            // Cleared before building, so another DelayDump during the rebuild marks the dump
            // stale again.
            _isDumpChange = false;

            RemoveMissingCamera();

            string info = "<Dump Lock Info>\n==================\n";

            if (_globalCamera != null)
            {
                // Layout: global layers first, a separator, then UI and UI_Depth_1 per scene
                // camera, then a closing separator.
                info += _globalCamera.DumpLayer(LayerName.SYSTEM) + "\n";
                info += _globalCamera.DumpLayer(LayerName.SYSTEM_UI) + "\n";
                info += _globalCamera.DumpLayer(LayerName.SYSTEM_UI2) + "\n";
            }
            info += "==================\n";
            
            for (int i = 0; i < _cameraList.Count; i++)
            {
                CameraInfo camera = _cameraList[i];
                info += camera.DumpLayer(LayerName.UI) + "\n";
                info += camera.DumpLayer(LayerName.UI_DEPTH_1) + "\n";
            }
            info += "==================\n";

            _dumpInfo = info;
            TitanUtil.Log.Debug(info);

            // Refreshes the label with the key list plus the dump just built; Show/Hide is left to
            // SetUILockInfo.
            if (ENABLE_UI_PANEL && SceneGlobal.Instance.PanelLockInfo != null)
            {
                // 將lock key 和 lock information 都顯示的UI 上
                SceneGlobal.Instance.PanelLockInfo.SetLabel(GetLockInfo());
            }
        }

        // 設定延遲檢查 等待一小段時間才檢查
        private void DelayDump()
        {
            _isDumpChange = true;
            // Placeholder read by GetLockInfo and SetUILockInfo until CoShowLog runs DumpAll.
            _dumpInfo = "not ready... will show in " + DELAY_LOG_SEC + " sec...";
            // Each change pushes the deadline forward, so the dump runs DELAY_LOG_SEC after the
            // most recent change. Example: a lock at time 100 sets 110, an unlock at 105 sets 115,
            // and the single running coroutine dumps at 115.
            _showLogTime = GameTime.instance.GetAdjustTime() + DELAY_LOG_SEC;

            if (_startDealyLogCo == false)
            {
                // The flag keeps a second coroutine from starting while one is already waiting on
                // _showLogTime.
                StartCoroutine(CoShowLog());
                _startDealyLogCo = true;
            }
        }
        private const int DELAY_LOG_SEC = 10;

        // 一段時間後才 show下一次log
        private IEnumerator CoShowLog()
        {
            while (GameTime.instance.GetAdjustTime() < _showLogTime)
            {
                // Polls once per frame until the deadline, which may keep moving while the
                // coroutine waits.
                yield return null;
            }

            // show info
            _startDealyLogCo = false;
            DumpAll();

            // show history 
            ShowLogHistory();

            // 檢查 tween 是否解鎖
            CheckAndUnlockTween();
        }


        // 用來記錄lock 各介面出來的lock, unlock 順序
        private List<string> _logHistory = new List<string>();
        /// <summary>
        /// Once ShowLogHistory leaves this many entries, counting its end marker, the history is
        /// cleared.
        /// </summary>
        private const int LOG_HISTORY_MAX = 10;

        // 加入 log訊息
        private void AddLogHistory(string logStr)
        {
            if (_logHistoryEnable == false)
                return;

            CheckAndStartRecordTime();

            // Entry format is "[index]elapsed ms > text". Example: the fourth entry 250 ms after
            // the first recorded one reads "[3]250ms > <LockUI>...".
            string info = "[" + _logHistory.Count + "]" + _stopWatch.ElapsedMilliseconds + "ms > " + logStr;
            _logHistory.Add(info);
        }

        // 第一次使用時建立並啟動 stopwatch
        private void CheckAndStartRecordTime()
        {
            // The stopwatch starts on the first recorded entry and is never reset, so times stay
            // relative to that first entry even after the history is cleared.
            if (_stopWatch != null)
                return;

            _stopWatch = new Stopwatch();
            _stopWatch.Reset();
            _stopWatch.Start();
        }

        /// <summary>
        /// Created lazily by CheckAndStartRecordTime.
        /// </summary>
        private Stopwatch _stopWatch = null;

        // 印出 logHistory debug 資訊
        private void ShowLogHistory()
        {
            if (_logHistoryEnable == false)
                return;

            if (_logHistory == null)
            {
                return;
            }

            string log = string.Empty;
            for (int i = 0; i < _logHistory.Count; i++)
            {
                log += "\n" + _logHistory[i];
            }

            // The marker is appended after the text is built, so it shows up in the next printout
            // as the boundary of the previous one.
            _logHistory.Add("------ last show to here ------");

            // Example: 9 entries plus the marker make 10, so the history is cleared and the
            // printout notes it.
            if (_logHistory.Count >= LOG_HISTORY_MAX)
            {
                _logHistory.Clear();
                log += "\n Clear History!! ";
            }

            TitanUtil.Log.Warn(log);
        }

        // externel method

        public void ResetAll()
        {
            // Currently identical to ForceUnlockAll.
            ForceUnlockAll();
        }

        // 強制解鎖 保留 case 超過10秒才出現的玩法過場, 如五禽戲
        public void ForceUnlockAll()
        {
            AddLogHistory("<ForceUnlock>");
            string info = "[!!] Force Unlock!!\n";
            if (_lockKeyList.Count == 0)
            {
                info += "Do Force Unlock, but no key.";
            }
            else
            {
                // Iterates a copy because the inner unlocks remove keys from _lockKeyList.
                List<string> keyList = new List<string>(_lockKeyList);
                string key = string.Empty;
                for (int i = 0; i < keyList.Count; i++)
                {
                    key = keyList[i];
                    // Keys made by LockAll carry this prefix and also go through
                    // InnerUnlockGlobal. Other keys skip it, so a System-layer lock taken with
                    // LockGlobal is not reopened on the global camera by this path, though its key
                    // still leaves _lockKeyList.
                    if (key.StartsWith("ALL@"))
                    {
                        // global but remove key
                        InnerUnlockGlobal(key);
                        InnerUnlockSystemUI(key);
                        InnerUnlockSystemUI2(key);
                        InnerUnlockUI(key);
                        InnerUnlockUIDepth1(key);
                    }
                    else
                    {
                        // unlock ui but remove only key
                        InnerUnlockSystemUI(key);
                        InnerUnlockSystemUI2(key);
                        InnerUnlockUI(key);
                        InnerUnlockUIDepth1(key);
                    }
                    info += key + "\n";
                }
                ShowLogHistory();
            }

            TitanUtil.Log.Warn(info);
        }

        // dump info
        public string GetLockInfo()
        {
            // Returns the key list, a separator, then the last dump text, which may still be the
            // not-ready placeholder.
            string info = string.Empty;

            info += GetLockList();
            info += "==================\n";
            info += GetDumpInfo();

            return info;
        }

        // 加入場景中所有 UICamera 的 camera info
        public void AddCameraByScene(SceneBase targetScene)
        {
            // Collects UICameras below the scene root; each is numbered by its 1-based position in
            // the returned array.
            Component[] componentArray = targetScene.gameObject.GetComponentsInChildren<UICamera>();
            if (componentArray != null)
            {
                for (int i = 0; i < componentArray.Length; i++)
                {
                    UICamera cameraScript = componentArray[i] as UICamera;
                    AddCameraInfo(cameraScript, targetScene.name, i + 1);
                }
            }
        }

        /// <summary>
        /// Replaces the previous global camera, together with its per-layer lock records.
        /// </summary>
        public void SetGlobalCamera(SceneBase targetScene)
        {
            // Takes the first UICamera found under the scene; the new CameraInfo starts with no
            // lock records.
            UICamera cameraScript = targetScene.gameObject.GetComponentInChildren<UICamera>();
            _globalCamera = new CameraInfo(cameraScript, targetScene.name, 1);
        }

        // 檢查開關

        public bool ContainKey(string key)
        {
            // Exact match against stored keys; keys locked through LockAll are stored as "ALL@" +
            // key, so they must be queried with that prefix.
            return _lockKeyList.Contains(key);
        }

        // 鎖住全部 包含system & UI & UIDepth 1, 需要unlock 的時候使用unlock all
        public void LockAll(string key)
        {
            // The prefix lets UnlockAll and ForceUnlockAll recognise these keys. System_UI2 is not
            // locked by this call.
            string newKey = "ALL@" + key;
            AddLogHistory("<LockAll>" + newKey);
            InnerLockGlobal(newKey);
            InnerLockSystemUI(newKey);
            InnerLockUI(newKey);
            InnerLockUIDepth1(newKey);
        }

        // unlock all include system & UI & UIDepth 1, 需要特地加上ALL prefix
        public void UnlockAll(string key)
        {
            // Must be given the same raw key as LockAll; the prefix is added again here.
            string newKey = "ALL@" + key;
            AddLogHistory("<UnlockAll>" + newKey);
            InnerUnlockGlobal(newKey);
            InnerUnlockSystemUI(newKey);
            InnerUnlockUI(newKey);
            InnerUnlockUIDepth1(newKey);
        }

        // 系統uibutton 之類會在所有東西之前使用的button, 如指引button, 需要正式解開
        public void LockGlobal(string key)
        {
            AddLogHistory("<LockGlobal>" + key);
            // Locks the System layer of the global camera only; scene cameras are unaffected.
            InnerLockGlobal(key);
        }

        public void UnlockGlobal(string key)
        {
            AddLogHistory("<UnlockGlobal>" + key);
            InnerUnlockGlobal(key);
        }

        // 個人資料, 改名, EA, event, 等等常用的 
        public void LockSystemUI(string key)
        {
            AddLogHistory("<LockSystemUI>" + key);
            // Locks the System_UI layer of the global camera only.
            InnerLockSystemUI(key);
        }

        public void UnlockSystemUI(string key)
        {
            AddLogHistory("<UnlockSystemUI>" + key);
            InnerUnlockSystemUI(key);
        }

        // 主介面的按鈕 天宮, 地宮, 活動, gacha, 打開看同伴 
        public void LockUI(string key, bool withUIDepth1 = false)
        {
            var logStr= string.Format("<LockUI>{0} [withUIDepth1:{1}]", key, withUIDepth1);
            AddLogHistory(logStr);
            InnerLockUI(key);
            // UnlockUI must be given the same withUIDepth1 value. Otherwise each camera keeps the
            // key on UI_Depth_1 and that layer stays closed, while the key itself disappears from
            // _lockKeyList.
            if (withUIDepth1)
                InnerLockUIDepth1(key);
        }

        public void UnlockUI(string key, bool withUIDepth1 = false)
        {
            var logStr = string.Format("<UnlockUI>{0} [withUIDepth1:{1}]", key, withUIDepth1);
            AddLogHistory(logStr);

            InnerUnlockUI(key);
            if (withUIDepth1)
                InnerUnlockUIDepth1(key);
        }

        // mainhomesence 打開下一棟之類的
        public void LockUIDepth1(string key)
        {
            AddLogHistory("<LockUI>" + key);
            // Locks only the UI_Depth_1 layer of each scene camera, leaving the UI layer open.
            InnerLockUIDepth1(key);
        }

        public void UnlockUIDepth1(string key)
        {
            AddLogHistory("<UnlockUI>" + key);
            // Releases only the UI_Depth_1 record for the key on each scene camera.
            InnerUnlockUIDepth1(key);
        }
        

        // 內部使用, 記錄lock 的camera layer
        private class CameraInfo
        {
            public UICamera cameraScript;
            public string sceneName;
            public int id;

            /// <summary>
            /// Per layer mask, the keys currently holding that layer locked on this camera; an
            /// entry can remain as an empty list after its keys are released.
            /// </summary>
            private Dictionary<LayerMask, List<string>> _lockList = new Dictionary<LayerMask, List<string>>();
            /// <summary>
            /// Mask values this instance itself cleared from eventReceiverMask, so an unlock never
            /// turns on a layer that was already off before locking.
            /// </summary>
            private List<int> _closedLayers = new List<int>();
            public CameraInfo(UICamera cameraScript, string name, int id)
            {
                this.cameraScript = cameraScript;
                this.sceneName = name;
                this.id = id;

                // 先清空
                _lockList.Clear();
            }

            /// <summary>
            /// The key is removed before the mask check, so a key is always forgotten even when the
            /// layer is already open.
            /// </summary>
            public void UnlockLayer(string key, LayerMask layer)
            {
                // 先清掉lock key 資料
                if (_lockList.ContainsKey(layer))
                {
                    List<string> list = _lockList[layer];
                    list.Remove(key);
                }

                // 已經開著就不動作
                bool hasRawLayer = ((int)cameraScript.eventReceiverMask.value & layer.value) > 0;
                // Example with a layer mask of 32: keys A and B lock it and 32 is recorded as
                // closed. Unlocking A leaves B, so the count check returns. Unlocking B empties
                // the list, 32 is removed from _closedLayers, and 32 is added back to the mask.
                if (hasRawLayer)                
                    return ;

                // 沒有在lock manager 中 和 已經沒有任何internel list 才移除lock layer
                if (_lockList.ContainsKey(layer) == false || _lockList[layer].Count > 0)
                    return;

                // 只開回由 LockLayer 關掉的 layer
                if (_closedLayers.Remove(layer.value) == false)
                    return;

                // 開回來
                cameraScript.eventReceiverMask = (LayerMask)((int)cameraScript.eventReceiverMask + (int)layer);
            }

            /// <summary>
            /// Recording a key twice is ignored. The bit is only removed while it is set, so the
            /// subtraction below never underflows into other layers.
            /// </summary>
            public void LockLayer(string key, LayerMask layer)
            {
                // 紀錄 lock key
                if (_lockList.ContainsKey(layer) == false)
                {
                    _lockList.Add(layer, new List<string>());
                }

                List<string> keyList = _lockList[layer];
                // The key is recorded even when the layer is already off, so a later unlock still
                // has to release it.
                if (keyList.Contains(key) == false)
                {
                    keyList.Add(key);
                }

                // 原本沒開就不動作
                bool hasRawLayer = ((int)cameraScript.eventReceiverMask.value & layer.value) > 0;
                // A layer that was off before the first lock is never added to _closedLayers, so
                // UnlockLayer will leave it off.
                if (hasRawLayer == false)                
                    return ;

                // 關起來
                if (_closedLayers.Contains(layer.value) == false)
                    _closedLayers.Add(layer.value);
                cameraScript.eventReceiverMask = (LayerMask)((int)cameraScript.eventReceiverMask - (int)layer);
            }

            // dump layer info
            public string DumpLayer(string layerName)
            {
                // The mask is rebuilt from the layer name and must equal the key LockLayer stored.
                // Example output: "camera[Main].layer[UI].lockList(#2) : A , B".
                LayerMask layer = LayerMask.GetMask(layerName);
                if (_lockList.ContainsKey(layer) == false)
                {
                    return string.Format(
                        "camera[{0}].layer[{1}].lockList(#0)",
                        sceneName, layerName);
                }

                List<string> keyList = _lockList[layer];
                string info = string.Format("camera[{0}].layer[{1}].lockList(#{2}) : ",
                        sceneName, layerName, keyList.Count);
                for (int i = 0; i < keyList.Count; i++)
                {
                    if (i != 0)
                    {
                        info += " , ";
                    }
                    info += keyList[i];
                }
                return info;
            }
        }

        // 眼睛看的界線, 包含UI, UI_Depth_1, System, System_UI
        public static class LayerName
        {
            /// <summary>
            /// These names are passed to LayerMask.GetMask, so they must match the layer names
            /// configured in the project.
            /// </summary>
            public const string UI = "UI";
            public const string SYSTEM = "System";
            public const string UI_DEPTH_1 = "UI_Depth_1";
            public const string SYSTEM_UI = "System_UI";
            public const string SYSTEM_UI2="System_UI2";
        }
    }
}
