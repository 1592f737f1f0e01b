/*
 * Turns asset system error numbers into English messages for ExceptionBase. Each known number
 * fills a fixed template with the arguments it expects. That ranges from one argument (a timeout
 * or a missing file) to three (name, type, and bundle or path), so passing fewer arguments than
 * the template uses makes string.Format throw. Numbers 10 to 15, and any number above 20, fall to
 * the default branch, which logs a warning and returns an empty message.
 */
using Game.Core.Common;
using TitanUtil;
using UnityEngine;

namespace Game.Core.Asset
{
    /// <summary>
    /// 資源系統例外類別
    /// </summary>
    public sealed class AssetException : ExceptionBase
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="no">錯誤號碼</param>
        /// <param name="args">錯誤參數集合</param>
        public AssetException(int no, params object[] args)
            : base(no, args)
        {

        }

        /// <summary>
        /// 將錯誤號碼轉換成錯誤訊息
        /// </summary>
        /// <param name="no">錯誤號碼</param>
        /// <param name="args">錯誤參數集合</param>
        /// <returns>錯誤訊息</returns>
        protected override string ToMessage(int no, params object[] args)
        {
            string result = string.Empty;
            switch (no)
            {
                // Cases 1 to 9 cover loading and downloading single files or bundles. In each,
                // argument 0 is the file or bundle name.
                case 1:
                    result = string.Format("Asset error: Load file({0}) timeout!", args[0]);
                    break;
                case 2:
                    result = string.Format("Asset error: Load file({0}) error, msg: {1}", args[0], args[1]);
                    break;
                case 3:
                    result = string.Format("Asset error: The file ({0}) is not exist!", args[0]);
                    break;
                case 4:
                    // Argument 0 is the file name being sought and argument 1 is the loaded file
                    // that was searched.
                    result = string.Format("Asset error: File name ({0}) is not in the file({1}) that is loaded!", args[0], args[1]);
                    break;
                case 5:
                    result = string.Format("Asset error: File name ({0}) and the type ({1}) is not in the bundle({2})!", args[0], args[1], args[2]);
                    break;
                case 6:
                    result = string.Format("Asset error: Download file({0}) timeout!", args[0]);
                    break;
                case 7:
                    result = string.Format("Asset error: use WWW to download file({0})  error, msg: {1}", args[0], args[1]);
                    break;
                case 8:
                    result = string.Format("Asset error: File name ({0}) and the type ({1}) is not find at the path({2})!", args[0], args[1], args[2]);
                    break;
                case 9:
                    result = string.Format("Asset error: Abd name ({0}) timeout!", args[0]);
                    break;
                case 16:
                    result = string.Format("Asset error: Abd name ({0}) data error = {1})!", args[0], args[1]);
                    break;
                case 17:
                    result = string.Format("Asset error: Download Abd holder data timeout! address = {0}", args[0]);
                    break;
                case 18:
                    result = string.Format("Asset error: Download Abd holder data error because it don't has holder in bundle! address = {0}", args[0]);
                    break;
                case 19:
                    // The address is argument 0 but is printed last; argument 1 is the error text.
                    result = string.Format("Asset error: Download Abd holder data error = {1}! address = {0}", args[0], args[1]);
                    break;
                case 20:
                    result = string.Format("Asset error: Load file error, msg: file name = {0} or address = {1} is empty", args[0], args[1]);
                    break;

                default:
                    // This writes the number as four hexadecimal digits, so 21 is logged as
                    // 0x0015; result stays string.Empty.
                    Log.Warn("Unknown error number 0x{0:X4}", no);
                    break;
            }
            return result;
        }
    }
}
