using System;
using UnityEngine;

namespace ElvoLix
{
    //包裹來源國家地區
    public enum BuildNationality
    {
        /// <summary>
        /// Taiwan is the only member, so it is also the default value 0.
        /// </summary>
        Taiwan,
    }

    /// <summary>
    ///下載委派宣告
    /// </summary>
    /// <param name="strInputName">Key值</param>
    /// <param name="cDownload">WWW下載資料</param>
    /// <returns>返回值 false代表程序做完需要wrapped 成 bool , 準備給上面用 </returns>
    public delegate bool FDnlCallBack(string strInputName, WWW cDownload);

    /// <summary>
    /// 方法名稱傳入字串, 回傳字串方法
    /// </summary>
    /// <returns>返回字串值</returns>
    public delegate string FStrFunc();

    /// <summary>
    /// 方法名稱傳入字串, 無回傳方法
    /// </summary>
    /// <param name="strInputName">字串值</param>
    public delegate void FStrProcOfVoid(string strInputName);

    /// <summary>
    /// 異步加載回傳GameObject
    /// </summary>
    /// <typeparam name="T">物件資源類別</typeparam>
    /// <param name="tSource">唯讀暫存</param>
    public delegate void FGetTObjCallBack<T>(T tSource) where T : UnityEngine.Object;

    /// <summary>
    /// (ok)轉換Lua綁定物件中, 是否有呼叫過轉換狀態
    /// </summary>
    public enum E_LoadActivate
    {
        /// <summary>
        /// NotCall is the default value 0, so an object that was never converted reads as NotCall,
        /// not as Failed.
        /// </summary>
        NotCall,
        Loaded,
        Failed,
    }
}
