/*
 * Binds a Lua table to a GameObject and forwards Unity lifecycle callbacks to functions of that
 * table. The static Create, CreateWithEntity and DoGetAndBind find or add the component, then
 * OnCreateDo resolves the table by name and gets an entity from its constructor. If static use is
 * allowed and no entity comes back, the component falls back to static mode. Next,
 * DoRecAllHookMethod fills a map from each lifecycle hook to the Lua functions that share its
 * name, and Awake is dispatched. Each Unity callback then looks up its hook in that map and runs
 * it. Components made by Create and CreateWithEntity go into a static list, which OnLuaStateClose
 * uses to tear their objects down. A small ScriptableObject at the end holds one object array at a
 * time for a put and pop hand-off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using LuaFramework;
using Game.Utility;
using Debugger = UnityEngine.Debug;
using ElvoLix.ToU3dHook;

/// <summary>
/// Title:This script would Rec One Object and let it lua-bind as Rutine use<br></br>
/// Description:
///
/// Make other Object fast bind Lua
/// need dll of LuaInterface,U2_LuaFramework
/// </summary>
public class HLuaBehaviour : MonoBehaviour
{
    /// <summary>
    /// When Create's first argument is a string containing this text, reuse of an existing
    /// component with the same table name is skipped, so a new component is always added.
    /// </summary>
    private const string C_Inst_Multi = "Multi";
    /// <summary>
    /// When Create's first string argument contains this text, the static fallback is disallowed,
    /// so creation fails unless a constructor returns an entity.
    /// </summary>
    private const string C_Inst_NeedEntity = "Entity";
    /// <summary>
    /// Field read from an entity table to get its table name in CreateWithEntity and DoGetAndBind.
    /// </summary>
    private const string C_HLuaTableNameKey = "name";
    /// <summary>
    /// Field holding a function whose first string result is used as the table name when the name
    /// field is absent.
    /// </summary>
    private const string C_YaciClassKey = "class";

    /// <summary>
    /// Depth limit handed to TransUOItoObj when copying this object's info into a Lua table.
    /// </summary>
    private const int C_MaxShrinkChildLv = 2;

    /// <summary>
    /// OnCreateDo fails early when this manager or its current state is missing.
    /// </summary>
    private LuaManager FLuaMgr { get { return HLUA.Runtime_LuaMgr; } }

    //this is a double state variable ..
    private E_HLuaInstState meState = E_HLuaInstState.None;
    /// <summary>
    /// Serialized, so a name set in the editor lets DoGetAndBind match this component before any
    /// entity is bound.
    /// </summary>
    [SerializeField]
    private string m_strLuaTableName;
    public string TableName { get { return m_strLuaTableName; } 
        private set { m_strLuaTableName = value; }
    }
    private LuaTable m_cCurrTable = null;
    public LuaTable FEntityTable
    {
        get
        {
            return m_cCurrTable;
        }
        // The old table is disposed before the new one is stored, and the new one gets AddRef, so
        // each assignment transfers the held reference; assigning null only releases the current
        // one.
        private set
        {
            if (m_cCurrTable != null)
            {
                m_cCurrTable.Dispose();
            }
            m_cCurrTable = value;

            if (m_cCurrTable != null)
            {
                m_cCurrTable.AddRef();
            }
        }
    }
    /// <summary>
    /// Set when no constructor produced an entity and static use was allowed; hooks then resolve
    /// global function names through FLuaMgr instead of entity fields.
    /// </summary>
    private bool m_bIsStatic = false;
    internal E_HLuaInstState State { get { return meState;} }
    public bool Deleted { get { return meState == E_HLuaInstState.Deleted; } }

    /// <summary>
    /// Null until DoRecAllHookMethod runs, and set back to null in OnDestroy, so readers must check
    /// for null.
    /// </summary>
    private Dictionary<E_HookLuaCalls, CLuaRutineCall> m_tRutineCallMap = null;

    [SerializeField]
    private ElvoLix.ToU3dHook.CHLuaU3dRec _mcU3dObjRec;
    public ElvoLix.ToU3dHook.CHLuaU3dRec U3dObjRec { 
        get 
        {
            return _mcU3dObjRec;
        }
        set
        {
        }
    }


    #region -- private constant value --

    /// <summary>
    /// Names between Min and Max are used as constructor function names, tried in order: Instance
    /// first, then New.
    /// </summary>
    private enum E_ConstructorCalls
    {
        Min = 0,
        Instance,
        New,
        Max
    }

    internal enum E_HLuaInstState : byte
    {
        None = 0,
        CreateDone,
        Deleted
    }

    /// <summary>
    /// Each name from OnEnable (11) to OnDestroy (18) is looked up verbatim as a Lua function name,
    /// so Lateupdate must be spelled that way in Lua.
    /// </summary>
    private enum E_HookLuaCalls
    {
        Min = 10,
        OnEnable,
        Awake,
        Start,
        Update,
        FixedUpdate,
        Lateupdate,
        OnDisable,
        OnDestroy,
        Max
    }

    #endregion


    #region -- class public method

    /// <summary>
    /// Compares and hashes the enum by its underlying integer value.
    /// </summary>
    private class HookLuaEnumComparer : IEqualityComparer<E_HookLuaCalls>
    {
        public bool Equals(E_HookLuaCalls x, E_HookLuaCalls y)
        {
            return x == y;
        }

        public int GetHashCode(E_HookLuaCalls x)
        {
            return (int)x;
        }
    }

    public void EditorSetTableName(string strTableName)
    {
    }
    #endregion


    #region -- private Method --
    /// <summary>
    /// Destroys every non-null call object, then empties the map; the dictionary itself is kept for
    /// reuse.
    /// </summary>
    private void ClearRutineMap()
    {
        if (m_tRutineCallMap == null || m_tRutineCallMap.Count <= 0) { return; }
        using(Dictionary<E_HookLuaCalls,CLuaRutineCall>.Enumerator oIter = m_tRutineCallMap.GetEnumerator())
        {
            CLuaRutineCall oTemp = null;
            while (oIter.MoveNext())
            {
                if (oIter.Current.Value == null) { continue; }
                oTemp = oIter.Current.Value;
                oTemp.DestroyAndGC(false);
            }
        }
        m_tRutineCallMap.Clear();
    }

    private void DoRecAllHookMethod()
    {
        // The map is created lazily and cleared, so calling this again rebuilds the hooks from
        // scratch.
        if (m_tRutineCallMap == null) {  m_tRutineCallMap = new Dictionary<E_HookLuaCalls, CLuaRutineCall>(new HookLuaEnumComparer()); }
        ClearRutineMap();

        //..CLuaRutineCall as it's own structure
        int iNow = (int)E_HookLuaCalls.Min + 1;
        int iMax = (int)E_HookLuaCalls.Max;
        // Walks from 11 to 17 inclusive of OnDestroy (Max is 19), registering each hook under its
        // own enum name as the Lua function name.
        for (int i = iNow; i < iMax; ++i)
        {
            AddOneFuncHook(i, ((E_HookLuaCalls)i).ToString(),null);
        }
        DoRefreshRuntimeMap();
    }

    /// <summary>
    /// Returns false when the manager, the table or the entity is missing; callers then destroy the
    /// component. The table name is stored first, so log messages carry it even on failure.
    /// </summary>
    private bool OnCreateDo(string strTableName, bool bAllowStatic, LuaTable tabEntity, params object[] args)
    {
        //..Init Member
        TableName = strTableName;
        if (!FLuaMgr || FLuaMgr.CurrState == null) { return false; }

        if (tabEntity == null)
        {
            // A global lookup by name comes first, then the yaci lookup as a second try.
            LuaTable tabss = FLuaMgr.CurrState.GetTable(TableName,true);
            //if original fail..
            if (tabss == null)
            {
                tabss = HLUA.FindYaciTable(TableName);
            }

            if (tabss == null)
            {
                if (HLUA.IsDeveLogLuaGame)
                {
                    HLUA.LogWarning("找不到欲建立的對應Table(可能少呼叫require?):" + TableName);
                }
                return false;
            }

            // If no constructor yields an entity and static use is allowed, the component stays
            // bound in static mode without an entity.
            bool bFind = ConstructTableEntity(tabss,args);
            //can't find it...
            if (bFind == false && bAllowStatic)
            {
                //static rutine
                m_bIsStatic = true;
            }
        }
        else
        {
            FEntityTable = tabEntity;
        }
        if (FEntityTable == null && !m_bIsStatic)//real new fail..
        {
            if (HLUA.IsDeveLogLuaGame)
            {
                HLUA.LogWarning("找不到欲建立的對應Table(可能少呼叫require?):" + TableName);
            }
            return false;
        }

        // Hooks must be registered before Awake is dispatched, since dispatch reads the map. A
        // throwing Awake is only logged and creation still returns true.
        DoRecAllHookMethod();
        meState = E_HLuaInstState.CreateDone;
        try
        {
            if (HLUA.IsDeveLogLuaGame)
            {
                string strExtState = (m_bIsStatic) ? "僅靜態調用" : ("實體 " + FEntityTable.ToString());
                string strNote = string.Format("執行 {0} [{1}] 綁定 HLuaBhaviour 完畢!", strExtState, strTableName);
                HLUA.Log(strNote);
            }

            DoU3dToLuaFun(E_HookLuaCalls.Awake);
        }
        catch (Exception expU3d)
        {
            HLUA.LogError(this, expU3d);
        }

        return true;
    }

    /// <summary>
    /// Tries Instance, then New, on the table itself, calling with the table, this component and
    /// the argument array. The first return value is cast to LuaTable and becomes the entity.
    /// Returns whether any call produced one.
    /// </summary>
    private bool ConstructTableEntity(LuaTable fTab,object[] args)
    {
        //check can new or not by FTab ...
        bool bFind = false;
        int iNow = (int)E_ConstructorCalls.Min;
        int iMax = (int)E_ConstructorCalls.Max;
        for (int i = iNow + 1; i < iMax; ++i)
        {
            string a = ((E_ConstructorCalls)i).ToString();

            using (LuaFunction fNew = fTab.GetLuaFunction(a))
            {
                if (fNew != null)
                {
                    object[] objs = fNew.Call(fTab, this, args);

                    if (objs != null && objs.Length > 0)
                    {
                        FEntityTable = (LuaTable)objs[0];
                        bFind = true;                        
                    }
                }
            }
            if (bFind) { break; }
        }

        //check Yaci class is or not,as second opt rutine
        if (!bFind)
        {
            // Second attempt: the same constructor names on the yaci class table, but still called
            // with the original table as the first argument.
            LuaTable tabYClass = HookerFuncs.GetYaciTable(fTab,false);
            if (tabYClass == null)
            {
                return bFind;
            }
            for (int i = iNow + 1; i < iMax; ++i)
            {
                string a = ((E_ConstructorCalls)i).ToString();

                using (LuaFunction fNew = tabYClass.GetLuaFunction(a))
                {
                    if (fNew == null) { continue; }
                    object[] objs = fNew.Call(fTab,this, args);
                    if (objs != null && objs.Length > 0)
                    {
                        FEntityTable = (LuaTable)objs[0];
                        bFind = true;
                        break;
                    }
                }
                
            }
        }
        
        return bFind;
    }

    


    /// <summary>
    /// Gives every call object a DoUpdate pass; it runs after registration and at the start of each
    /// Update.
    /// </summary>
    private void DoRefreshRuntimeMap()
    {
        if (m_tRutineCallMap == null || m_tRutineCallMap.Count <= 0) { return; }

        using (Dictionary<E_HookLuaCalls, CLuaRutineCall>.Enumerator oIter = m_tRutineCallMap.GetEnumerator())
        {
            while (oIter.MoveNext())
            {
                if (oIter.Current.Value == null) { continue; }
                else
                {
                    oIter.Current.Value.DoUpdate();
                }
            }
        }
    }
    #endregion

    #region -- U3d Rutine --


    /// <summary>
    /// Lua OnDestroy is dispatched first, while the map and the entity still exist. The hooks and
    /// the entity are released afterwards, and the Deleted flag is set last.
    /// </summary>
    void OnDestroy()
    {
        DoU3dToLuaFun(E_HookLuaCalls.OnDestroy);

        ClearRutineMap();

        //..remove but not remove luaref
        m_tRutineCallMap = null;

        if (FEntityTable != null)
        {
            FEntityTable.Dispose();
        }
        FEntityTable = null;
        // From here on, Deleted reports true.
        meState = E_HLuaInstState.Deleted;

        Util.ClearMemory();
    }

    void Start()
    {
        DoU3dToLuaFun(E_HookLuaCalls.Start);
    }

    void Update()
    {
        // Call objects are refreshed before this frame's Update dispatch.
        DoRefreshRuntimeMap();
        DoU3dToLuaFun(E_HookLuaCalls.Update);
    }

    void FixedUpdate()
    {
        DoU3dToLuaFun(E_HookLuaCalls.FixedUpdate);
    }

    void LateUpdate()
    {
        DoU3dToLuaFun(E_HookLuaCalls.Lateupdate);
    }

    void OnEnable()
    {
        DoU3dToLuaFun(E_HookLuaCalls.OnEnable);
    }

    void OnDisable()
    {
        DoU3dToLuaFun(E_HookLuaCalls.OnDisable);
    }
    #endregion


    #region -- lua hook functions --

    /// <summary>
    /// Do the method
    /// </summary>
    /// <param name="eType"></param>
    private void DoU3dToLuaFun(E_HookLuaCalls eType)
    {
        // A hook missing from the map does nothing. An entry that is null or empty is removed on
        // first use, so later frames skip the lookup work.
        CLuaRutineCall fDo = null;
        try
        {
            //nobody do any function
            if (m_tRutineCallMap == null || m_tRutineCallMap.Count <= 0) { return; }
            if (!m_tRutineCallMap.ContainsKey(eType)) { return; }

            fDo = m_tRutineCallMap[eType];
            if (fDo == null || fDo.IsEmpty)
            {
                DelOneRutine(eType);
                return;
            }
           
            //execute Lua
            fDo.DoCall(this);
        }
        catch (LuaException exp)
        {
            // Only LuaException is caught here. The function that failed is unhooked by name, so
            // one broken Lua function stops being called every frame while the others on the same
            // hook keep running.
            string strDoFunName = String.Empty;
            if (fDo != null)
            {
                strDoFunName = "(方法名=" + fDo.LastDoFunName + ")";
                if (!string.IsNullOrEmpty(fDo.LastDoFunName))
                {
                    RemoveOneFuncHook(eType, fDo.LastDoFunName);
                }
            }
            string strErrTag = string.Format("{0}執行常態{1}{2}時發生 {3} 錯誤! {4}",TableName,eType,strDoFunName, exp.Message, exp.StackTrace);
            HLUA.LogError(strErrTag);
        }
    }

    public void DoTransObjInfoToObj(LuaTable targetTab,bool bIntoEntity)
    {
        if (targetTab == null) { return; }
        // Entity info is written only when bIntoEntity is true; otherwise null is passed for the
        // entity.
        LuaTable tabEntity = (bIntoEntity) ? (FEntityTable) : null;
        ElvoLix.ToU3dHook.HookerFuncs.TransUOItoObj(targetTab, gameObject, U3dObjRec,tabEntity, C_MaxShrinkChildLv);
    }

    #endregion


    #region -- static public method --

    /// <summary>
    /// Find Table Script atend of This GameObject
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="oRef"></param>
    /// <returns></returns>
    public static HLuaBehaviour FindTableContainer(GameObject gameObj, object oRef)
    {
        // A string reference matches TableName with ordinal equality, and a LuaTable reference
        // matches the bound entity. Any other reference type, or no match, returns null.
        if (!gameObj) { return null; }

        //..find first with utilLua
        HLuaBehaviour[] compList = gameObj.GetComponents<HLuaBehaviour>();
        if (compList == null || compList.Length <= 0)
        {
            return null;
        }
        //..
        if (oRef is String)
        {
            string strTableName = Convert.ToString(oRef);
            for (int i = 0; i < compList.Length; ++i)
            {
                if (String.Equals(compList[i].TableName, strTableName))
                {
                    return compList[i];
                }
            }
        }
        else if (oRef is LuaTable)
        {
            LuaTable eTab = oRef as LuaTable;
            for (int i = 0; i < compList.Length; ++i)
            {
                if (eTab.Equals(compList[i].FEntityTable))
                {
                    return compList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// This is a rutine method used by many component of UnityEngine.AddComponent<HLuaBehaviour> unexist bug.
    /// will check lua Static table or not first, and second to check normal table name exist or not
    /// </summary>
    /// <param name="obj">target object you'd like to add</param>
    /// <param name="strTableName">exec lua ref table name</param>
    /// <param name="args">those params will pass to NEW or THIS of lua table constructor</param>
    /// <returns>one of lua binding alert, maybe the old instance or new constructor instance</returns>
    public static HLuaBehaviour Create(GameObject obj, string strTableName, params object[] args)
    {
        // Null object or empty table name returns null without adding anything.
        if (obj == null) { return null; }
        if (String.IsNullOrEmpty(strTableName)) { return null; }

        //..check multi instance
        bool bCanMulti = true;

        bool bAllowStatic = true;
        object[] argsValid = null;
        // The first extra argument is treated as option flags and always dropped from what reaches
        // the constructor. Example: Create(go, "Foo", "Multi", 5) disables reuse, keeps the static
        // fallback, and passes {5} on.
        if (args != null && args.Length > 0)
        {
            if (args[0] is String)
            {
                string strName = (String)args[0];
                bCanMulti = !strName.Contains(C_Inst_Multi);
                bAllowStatic = !strName.Contains(C_Inst_NeedEntity);
            }
            argsValid = new object[args.Length - 1];
            if (args.Length > 1)
            {
                argsValid = new object[args.Length - 1];
                for(int i = 1; i < args.Length; ++i)
                {
                    argsValid[i-1] = args[i];
                }
            }
        }

        HLuaBehaviour hObj = null;
        // When reuse is allowed, an existing component with the same table name is returned and no
        // constructor runs.
        if (bCanMulti)
        {
            //check old have or not
            hObj = FindTableContainer(obj, strTableName);
        }
        
        if (!hObj)
        {
            //find real table 2nd
            hObj = obj.AddComponent<HLuaBehaviour>();
            

            // On failure the freshly added component is destroyed, so no unbound component is left
            // behind.
            if (!hObj.OnCreateDo(strTableName,bAllowStatic,null,argsValid))
            {
                GlobalFunc.DestroyAndGC(hObj,false);
                return null;
            }
            // Tracked so OnLuaStateClose can tear the object down with the Lua state.
            _mstInstList.Add(hObj);
        }

        return hObj;
    }

    /// <summary>
    /// Filled only by Create and CreateWithEntity; emptied by OnLuaStateClose.
    /// </summary>
    private static List<HLuaBehaviour> _mstInstList = new List<HLuaBehaviour>();

    /// <summary>
    /// Create or Find unity obj with table entity class. 
    /// So Object would own yaci table.
    /// Also means the given LuaTable must exec its constructor method before
    /// </summary>
    /// <param name="oContain">gameobj/monobj to mount</param>
    /// <param name="tabEntity">LuaTable been yaci/luatable and NEW</param>
    /// <param name="strTableName">if GotOut this value, we will found it by "name". else will try by yacitatblename</param>
    /// <returns></returns>
    public static HLuaBehaviour CreateWithEntity(GameObject oContain, LuaTable tabEntity,string strTableName = null)
    {
        // Null object or null entity returns null.
        if (oContain == null) { return null; }
        if (tabEntity == null) { return null; }

        if (String.IsNullOrEmpty(strTableName))
        {
            // The name comes from a string name field if present. Otherwise the class function is
            // called with the entity and its first string result is used. If neither yields a
            // name, it stays null.
            if (tabEntity[C_HLuaTableNameKey] != null && tabEntity[C_HLuaTableNameKey].GetType() == typeof(string))
            {
                strTableName = Convert.ToString(tabEntity[C_HLuaTableNameKey]);
            }
            else if (tabEntity[C_YaciClassKey] != null && tabEntity[C_YaciClassKey].GetType() == typeof(LuaFunction))
            {
                object[] objs = (tabEntity[C_YaciClassKey] as LuaFunction).Call(tabEntity);

                if (objs != null && objs.Length > 0 && objs[0].GetType() == typeof(string))
                {
                    strTableName = Convert.ToString(objs[0]);
                }
            }
        }

        HLuaBehaviour hObj = null;
        // Reuse is matched by entity table, not by name. A new component gets the given entity
        // directly, with static fallback disallowed.
        hObj = FindTableContainer(oContain, tabEntity);
        
        if (!hObj)
        {
            //find real table 2nd
            hObj = oContain.AddComponent<HLuaBehaviour>();
            if (!hObj.OnCreateDo(strTableName, false, tabEntity, null))
            {
                GlobalFunc.DestroyAndGC(hObj, false);
                return null;
            }
            _mstInstList.Add(hObj);
        }

        return hObj;
    }


    /// <summary>
    /// New add function, only Get out exist one for bind with given LuaTable, nor mount any!.
    /// Make sure the given Lua TAble is "name" field exist and explicite
    /// </summary>
    /// <param name="oContain">object to find or mount</param>
    /// <param name="tabEntity">lua table to bind</param>
    /// <param name="args">lua constructor means "new" param list </param>
    /// <returns></returns>
    public static HLuaBehaviour DoGetAndBind(GameObject oContain, LuaTable tabEntity, object[] args)
    {
        // Never adds a component. A component already bound to this entity is returned. Otherwise
        // it binds the first component whose TableName equals the entity's name field ordinally,
        // whose state is None and which has no entity, such as one named in the editor.
        if (oContain == null || tabEntity == null) { return null; }
        object objTempTableName = tabEntity[C_HLuaTableNameKey];
        if (objTempTableName == null)
        {
            if (HLUA.IsDeveLogLuaGame)
            {
                HLUA.LogWarning("HLua DoGetAndBind 置入的table不存在name屬性，請先確認後在調用此方法");
            }
            return null;
        }
        string strTableName = Convert.ToString(objTempTableName);
        HLuaBehaviour hInst = FindTableContainer(oContain,tabEntity);
        if (!hInst)
        {
            HLuaBehaviour[] hInstAry = oContain.GetComponents<HLuaBehaviour>();
            if (hInstAry == null || hInstAry.Length <= 0)
            {
                if (HLUA.IsDeveLogLuaGame)
                {
                    HLUA.LogWarning("HLua DoGetAndBind 無法取到任何控制腳本，是否應嘗試調用 CreateWithEntity 方法?");
                }
                return null;
            }
            for(int i = 0; i < hInstAry.Length; ++i)
            {
                if (String.IsNullOrEmpty(hInstAry[i].TableName)) { continue; }
                if (!String.Equals(strTableName, hInstAry[i].TableName, StringComparison.Ordinal)) { continue; }
                if (hInstAry[i].State != E_HLuaInstState.None) { continue; }
                if (hInstAry[i].FEntityTable != null) { continue; }
                hInst = hInstAry[i];
                break;
            }

            if (!hInst)
            {
                if (HLUA.IsDeveLogLuaGame)
                {
                    HLUA.LogWarning("HLua DoGetAndBind 無法取到任何Table名稱相符的腳本，是否應嘗試調用 CreateWithEntity 方法?");
                }
                return null;
            }

            // A component bound this way is not added to the static instance list.
            if (!hInst.OnCreateDo(strTableName, false, tabEntity, args))
            {
                GlobalFunc.DestroyAndGC(hInst,false);
                return null;
            }
        }
        return hInst;
    }

    /// <summary>
    /// For each tracked component, the whole GameObject is destroyed, not just the component. The
    /// entity is disposed only when CheckLuaObj accepts it. The list is then cleared.
    /// </summary>
    public static void OnLuaStateClose()
    {
        if (_mstInstList == null || _mstInstList.Count <= 0) { return; }
        for (int i = 0; i < _mstInstList.Count; ++i)
        {
            HLuaBehaviour hObj=_mstInstList[i];
            LuaTable tabEntity = null;
            if (hObj != null) { tabEntity = hObj.FEntityTable; }
            if (hObj && hObj.gameObject)
            {
                hObj.gameObject.DestroyAndGC(false);
            }
            if (GlobalFunc.CheckLuaObj(tabEntity)) 
            {
                tabEntity.Dispose(true);
            }
        }
        _mstInstList.Clear();
    }

    #endregion


    #region -- functions --

    /// <summary>
    /// Create and Add one method hook to LuaState call
    /// </summary>
    /// <param name="iCallType">target hook pointer like enbale,update</param>
    /// <param name="strFuncName">function name in table you used</param>
    /// <param name="fFun">function would be call</param>
    public void AddOneFuncHook(int iCallType, string strFuncName, LuaFunction fFun)
    {
      
        // Values outside 11..18 are ignored. The map must already exist, so this runs only after
        // DoRecAllHookMethod has created it.
        if (iCallType <= (int)E_HookLuaCalls.Min || iCallType >= (int)E_HookLuaCalls.Max) { return; }

        E_HookLuaCalls eType = (E_HookLuaCalls)iCallType;

        if (!m_bIsStatic)
        {
            // With no function given, the entity field named strFuncName is used. An existing hook
            // entry receives it as an extra function, so one hook can run several functions.
            if (fFun == null) { fFun = FEntityTable.GetLuaFunction(strFuncName); }

            if (fFun != null)
            {
                if (!m_tRutineCallMap.ContainsKey(eType))
                {
                    m_tRutineCallMap.Add(eType, CLuaRutineCall.Create(FEntityTable, strFuncName, fFun));
                }
                else
                {
                    m_tRutineCallMap[eType].Add(strFuncName, fFun);

                }
            }//end -- find function in table...
            else if (HLUA.IsDeveLogLuaGame)
            {
                HLUA.Log(TableName + ":" + strFuncName + " 不存在");
            }
        }
        else
        {
            // In static mode the name must exist as a function known to the Lua manager. It is
            // registered by name with no table or function object.
            if (FLuaMgr != null && FLuaMgr.CheckFunctionExist(strFuncName))
            {
                if (!m_tRutineCallMap.ContainsKey(eType))
                {
                    m_tRutineCallMap.Add(eType, CLuaRutineCall.Create(null, strFuncName, null));
                }
                else
                {
                    m_tRutineCallMap[eType].Add(strFuncName, null);

                }
            }
            else if (HLUA.IsDeveLogLuaGame)
            {
                HLUA.Log(strFuncName + " 不存在");
            }
        }
    }


    /// <summary>
    /// Assumes eType is present in the map; callers check it first.
    /// </summary>
    private void DelOneRutine(E_HookLuaCalls eType)
    {
        CLuaRutineCall fTemp = m_tRutineCallMap[eType];
        fTemp.DestroyAndGC(false);
        m_tRutineCallMap.Remove(eType);
    }
    /// <summary>
    /// With a name, only that function is removed; without one, all functions of the hook are
    /// cleared. The emptied entry is removed later by DoU3dToLuaFun when it sees IsEmpty.
    /// </summary>
    private void RemoveOneFuncHook(E_HookLuaCalls eType,string strFuncName = null)
    {
        if (m_tRutineCallMap == null || !m_tRutineCallMap.ContainsKey(eType)) { return; }
        //function assigned..
        if (!String.IsNullOrEmpty(strFuncName))
        {
            m_tRutineCallMap[eType].Remove(strFuncName);
        }
        //function not assigned,remove all of eType
        else
        {
            m_tRutineCallMap[eType].Clear();
        }
    }


     /// <summary>
    /// remove one hook from luastate call
    /// </summary>
    /// <param name="iCallType"></param>
    /// <param name="strFuncName"></param>
    public void RemoveOneFuncHook(int iCallType, string strFuncName = null)
    {
        // Same 11..18 range check as AddOneFuncHook before converting to the enum.
        if (iCallType <= (int)E_HookLuaCalls.Min || iCallType >= (int)E_HookLuaCalls.Max) { return; }
        E_HookLuaCalls eType = (E_HookLuaCalls)iCallType;

        RemoveOneFuncHook(eType, strFuncName);
    }

    /// <summary>
    /// calling method by name,but not inclued constructor
    /// </summary>
    /// <param name="strMethodName"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public object[] CallMethod(string strMethodName,params object[] args)
    {
        // Returns null when no entity is bound or the method is missing. The function is called
        // with args only, so the entity is not passed as self.
        if (FEntityTable == null) 
        {
            if (HLUA.IsDeveLogLuaGame)
            {
                HLUA.LogWarning(this.gameObject.name + "物件沒有掛載實體 Lua Table !");
            } 
            return null; 
        }
        LuaFunction fOneIns = FEntityTable.GetLuaFunction(strMethodName);
        if (fOneIns != null)
        {
            return fOneIns.Call(args);
        }
        return null;
    }

    #endregion

}



namespace ElvoLix.ToU3dHook
{
    /// <summary>
    /// Lazily created single instance holding one object array at a time: put replaces the held
    /// array and pop returns it and clears the slot.
    /// </summary>
    internal class _tempAryObj : ScriptableObject
    {
        UnityEngine.Object[] _tmpObjAry;
        static _tempAryObj _inst = null;
        internal static _tempAryObj Instance
        {
            get
            {
                // Unity's overloaded null check makes a destroyed instance count as missing, so it
                // is recreated here.
                if (!_inst)
                {
                    _inst = _tempAryObj.CreateInstance<_tempAryObj>();
                }
                return _inst;
            }
        }

        internal static _tempAryObj put(UnityEngine.Object[] aryObj)
        {
            if (aryObj == null) { return null; }
            Instance._tmpObjAry = aryObj;
            return Instance;
        }

        internal static UnityEngine.Object[] pop()
        {
            if (Instance._tmpObjAry == null) { return null; }
            // Instance above has just ensured _inst exists, so reading the field directly is
            // equivalent.
            UnityEngine.Object[] oTemp = _inst._tmpObjAry;
            Instance._tmpObjAry = null;
            return oTemp;
        }
        internal static void Destroy()
        {
            // Clears the held array before destroying. A later Instance access sees the destroyed
            // object as missing and creates a fresh one.
            if (_inst != null)
            {
                _inst._tmpObjAry = null;
                GlobalFunc.DestroyAndGC(_inst);
            }
        }
    }


}
