/*
 * Keeps a named set of Lua functions, optionally bound to a Lua table, and calls them all on
 * request. Add and Remove only queue changes in _AddMap and _RemList and raise miNeedUpd. DoUpdate
 * merges those queues into _tFunList, removals first, and DoCall then walks _tFunList. Callers
 * must therefore run DoUpdate before DoCall for queued changes to take effect. A function called
 * from DoCall can use Add or Remove without altering the dictionary being enumerated. Create
 * builds instances, DeleteEmpty destroys those with nothing applied, and OnDestroy disposes every
 * held LuaFunction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;
using Game.Utility;
using LuaFramework;

internal class CLuaRutineCall : CBaseSmallObj {

	/// <summary>
	/// Optional table. FindLuaFun searches it first, and DoCall passes it to each cached function.
	/// </summary>
	LuaTable _tTab;
	/// <summary>
	/// Applied name-to-function map walked by DoCall. A null value means the function is called by
	/// its name through the Lua manager.
	/// </summary>
	Dictionary<string, LuaFunction> _tFunList;
	/// <summary>
	/// 清單有異動時要求Update動作
	/// </summary>
	int miNeedUpd;
	/// <summary>
	/// 需要補充異動的Key 與與動作(以Lua Fun為參考)
	/// </summary>
	Dictionary<string, LuaFunction> _AddMap;
	/// <summary>
	/// 需要刪除的Key值(字串比對-列表)
	/// </summary>
	List<string> _RemList;

	string mLastDo;

    static LuaManager _mainMgr = null;
    /// <summary>
    /// The manager is looked up once and cached in a static shared by all instances. The lookup
    /// runs again whenever the cached reference tests false.
    /// </summary>
    static LuaManager FLuaMgr
    {
        get
        {
            if (!_mainMgr)
            {
                _mainMgr = HLUA.LuaManagersEntry.GetManager<LuaManager>("LuaScriptMgr");
            }
 
            return _mainMgr;
        }
    }
 
	internal string LastDoFunName{
		get{ return mLastDo; }
	}

	/// <summary>
	/// Returns null for an empty name or when the instance can't be made. The first function is
	/// only queued, so the result reads IsEmpty until DoUpdate runs.
	/// </summary>
	internal static CLuaRutineCall Create(LuaTable fTab, string strFunc, LuaFunction fFun){
		if (string.IsNullOrEmpty (strFunc))
			return null;

		CLuaRutineCall cInfo = ScriptableObject.CreateInstance<CLuaRutineCall>();
		if(!cInfo){
			HLUA.LogWarning("發生異常! CLuaCallObj 無法正常建立!!");
			return null;
		}

		if(fTab != null)
			cInfo._tTab = fTab;
		cInfo.Add (strFunc, fFun);
		return cInfo;
	}

	internal static void DeleteEmpty(CLuaRutineCall cInfo){
		if (cInfo != null && cInfo.IsEmpty) {
			GlobalFunc.DestroyAndGC(cInfo, false, false, false);
		}
	}
		 
	/// <summary>
	/// Counts only applied entries. Pending additions still in _AddMap are not included.
	/// </summary>
	internal bool IsEmpty{
		get{ return null == _tFunList || _tFunList.Count <= 0; }
	}

	/// <summary>
	/// Disposes both pending and applied functions before dropping the collections. Names in
	/// _RemList need no disposal.
	/// </summary>
	protected override void OnDestroy(){
		if (null != _AddMap) {
			foreach (KeyValuePair<string, LuaFunction> iTr in _AddMap) {
				if (null != iTr.Value) {
					iTr.Value.Dispose ();
				}
			}
			_AddMap.Clear ();
		}
		_AddMap = null;
		if (null != _RemList) {
			_RemList.Clear ();
		}
		_RemList = null;
		if (null != _tFunList) {
			foreach (KeyValuePair<string, LuaFunction> iTr in _tFunList) {
				if (null != iTr.Value) {
					iTr.Value.Dispose ();
				}
			}
			_tFunList.Clear ();
		}
		_tFunList = null;
		
		base.OnDestroy();		
	}

	/// <summary>
	/// 嘗試自目前環境裡找尋要求的Lua函數
	/// </summary>
	/// <param name="strFunName"></param>
	/// <returns></returns>
	LuaFunction FindLuaFun(string strFunName){
		if(string.IsNullOrEmpty(strFunName))
			return null;
		if(null == FLuaMgr)
			return null;

		LuaFunction fFun = null;
		// The table lookup wins. The global Lua state is searched only when the table has no
		// function of that name.
		if(null != _tTab){
			fFun = _tTab.GetLuaFunction(strFunName);
		}
		if(null == fFun && null != FLuaMgr && null != FLuaMgr.CurrState)
			fFun = FLuaMgr.CurrState.GetFunction(strFunName, false);
		
		return fFun;
	}
	/// <summary>
	/// 加入要求呼叫的函數
	/// </summary>
	/// <param name="strFunName"></param>
	internal void Add(string strFunName, LuaFunction fFun){
		if(string.IsNullOrEmpty(strFunName))
			return;
		if(null == _tFunList) _tFunList = new Dictionary<string, LuaFunction>();
		
		//確認目前Lua這塊，是否正常的取得該函數
		if(null == fFun)
			fFun = FindLuaFun(strFunName);
		
		// Re-adding a queued name replaces its function, so only the latest one reaches _tFunList.
		// A name that resolved to nothing is still queued with a null value.
		if(null == _AddMap) _AddMap = new Dictionary<string, LuaFunction>();
		if(!_AddMap.ContainsKey(strFunName))
			_AddMap.Add(strFunName, fFun);
		else
			_AddMap[strFunName] = fFun;
		miNeedUpd++;
	}

	/// <summary>
	/// 移除要求呼叫的函數
	/// </summary>
	/// <param name="strFunName"></param>
	internal void Remove(string strFunName){
		if(string.IsNullOrEmpty(strFunName))
			return;

		// Only names already applied are queued for removal. Removing a name that is still pending
		// in _AddMap does nothing, so it is added at the next DoUpdate.
		if(null != _tFunList && _tFunList.ContainsKey(strFunName)){
			if(null == _RemList)
				_RemList = new List<string>();
			_RemList.Add(strFunName);
		}
		miNeedUpd++;
	}

	void DoUpdateList(){
		// Removals run before additions, so a name removed and re-added in the same batch ends up
		// present with the new function.
		if (null != _RemList && _RemList.Count > 0) {
			for(int i = 0; i < _RemList.Count; i++){
				_tFunList.Remove(_RemList[i]);
			}
			_RemList.Clear();
		}
		if(null != _AddMap && _AddMap.Count > 0){
			//新加入函數定義
			foreach(KeyValuePair<string, LuaFunction> fPair in _AddMap){ 
				if(!string.IsNullOrEmpty(fPair.Key)){
					if(!_tFunList.ContainsKey(fPair.Key))
						_tFunList.Add(fPair.Key, fPair.Value);
					else
						_tFunList[fPair.Key] = fPair.Value;
				}
			}
			_AddMap.Clear();
		}
		miNeedUpd = 0;
	}

    /// <summary>
    /// Drops the applied entries at once without disposing them. Queued additions and removals are
    /// kept.
    /// </summary>
    internal void Clear()
    {
        if (null == _tFunList || _tFunList.Count <= 0)
            return;
        _tFunList.Clear();
    }

 
	internal void DoUpdate(){
		// miNeedUpd counts changes, so one DoUpdate applies any number of queued Add and Remove
		// calls.
		if (miNeedUpd <= 0)return;

		DoUpdateList();
	}
	/// <summary>
	/// 執行眼前目錄的所有函數
	/// </summary>
	internal void DoCall(params object[] args){
		if(null == _tFunList) return;
		if(null == FLuaMgr)return;

		if(_tFunList.Count <= 0)
			return;

		int iCounter = 0;
		foreach(KeyValuePair<string, LuaFunction> fPair in _tFunList){
			iCounter++;
			// mLastDo is set before the call, so if the call throws it still names the function
			// that was running.
			mLastDo = fPair.Key;
			if(null != fPair.Value){
                fPair.Value.Call(_tTab, args);

				// After the call, the table's name field becomes a prefix. For example, a table
				// named "ui" and the key "Tick" give "ui Tick".
				if(null != _tTab){
					if(!string.IsNullOrEmpty(_tTab.name))
						mLastDo = Convert.ToString(_tTab["name"])+" " +mLastDo;
					else if(null != _tTab["name"] && _tTab["name"] is string)
						mLastDo = Convert.ToString(_tTab["name"])+" " +mLastDo;
				}
			}else{
				// No cached function, so the manager calls it by its global name.
				FLuaMgr.CallFunction(fPair.Key, args);
			}
		}
	}
 
}
