/*
 * Applies one-time overwrites of PlayerPrefs string values from entries of the form
 * key:count:value joined by "&". A value is written only when its count differs from the count
 * last recorded for that key. The recorded counts live in a lazily built dictionary, loaded from
 * and saved back to one PlayerPrefs entry of the form key:count joined by " & ".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Core.Util
{
    /// <summary>
    /// 用來一次性覆蓋檔案中的玩家的客戶端偏好設定，需要在ＩＭＳ設定的是下列格式
    /// 「 $key$:$修改次數$:$新值 (& $key$:$修改次數$:$新值)* 」
    /// 
    /// example : aaa:2:BBB & zzz:30:2015929AA
    /// </summary>
    public static class PlayerPrefsOverwriter
    {
        private const string _PP_OVERWRITE_VERSION = "PLAYERPREFS_OVERWRITE_VERSION";

        /// <summary>
        /// Maps each key to its last applied count; null until InitPPOWDic first runs, then kept
        /// for the rest of the run.
        /// </summary>
        private static Dictionary<string, int> PPOWDic;

        private static string PPOverwriteVersion
        {
            get { return PlayerPrefs.GetString(_PP_OVERWRITE_VERSION, string.Empty); }
            // Saves all PlayerPrefs immediately, not only this entry.
            set
            {
                PlayerPrefs.SetString(_PP_OVERWRITE_VERSION, value);
                PlayerPrefs.Save();
            }
        }

        

        private static void InitPPOWDic()
        {
            if (PPOWDic != null)
            {
                return;
            }
            PPOWDic = new Dictionary<string, int>();

            string dataInfo = PPOverwriteVersion;
            if (string.IsNullOrEmpty(dataInfo))
            {
                return;
            }

            try
            {
                string[] datas = dataInfo.Split('&');
                for (int i = 0; i < datas.Length; i++)
                {
                    string data = datas[i].Trim();
                    string[] dataInfos = data.Split(':');

                    string k = dataInfos[0].Trim();
                    // A stored entry holds only key and count. A missing count or a duplicate key
                    // throws and lands in the catch below, and entries parsed before the failure
                    // stay in the dictionary.
                    int location = Convert.ToInt32(dataInfos[1]);

                    PPOWDic.Add(k, location);
                }
            }
            catch (Exception e)
            {
                TitanUtil.Log.Error("msg:{0}, stack:{1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, "init PlayerprefsOverwriter fail. data=" + dataInfo);
                PPOverwriteVersion = string.Empty; // 格式錯誤，需要重新換一組，不能保留以前的
            }
        }

        public static void SetPlayerprefsOverwriteData(string inputData)
        {
            // Loads the recorded counts first so the comparison below takes earlier runs into
            // account.
            InitPPOWDic();

            try
            {
                if (string.IsNullOrEmpty(inputData))
                {
                    return;
                }

                string[] datas = inputData.Split('&');

                bool needRefresh = false;

                for (int i = 0; i < datas.Length; i++)
                {
                    string data = datas[i].Trim();
                    string[] dataInfos = data.Split(':');

                    string k = dataInfos[0].Trim();
                    int location = Convert.ToInt32(dataInfos[1].Trim());
                    // Only the third colon-separated part is taken as the value, so any text after
                    // a further colon is dropped.
                    string vs = dataInfos[2].Trim();

                    // Unrecorded keys start at 0, so a new key given count 0 is never written. For
                    // example, "aaa:2:BBB" after a recorded "aaa:1" writes BBB and records 2.
                    if (!PPOWDic.ContainsKey(k))
                    {
                        PPOWDic.Add(k, 0);
                    }
                    int dicVal = PPOWDic[k]; // get location

                    if (dicVal != location)
                    {
                        PPOWDic[k] = location;

                        PlayerPrefs.SetString(k, vs);

                        needRefresh = true;
                    }
                }

                // The saved record is rebuilt from the whole dictionary only when something
                // changed. An exception earlier in the loop skips this step, so values already
                // written are not reflected in the saved record.
                if (needRefresh)
                {
                    string str = string.Empty;
                    List<string> keysTemp = new List<string>(PPOWDic.Keys);
                    for (int i = 0; i < keysTemp.Count; i++)
                    {
                        if (i != 0)
                        {
                            str += " & ";
                        }
                        string k = keysTemp[i];
                        int location = PPOWDic[k];
                        str += keysTemp[i] + ":" + location;
                    }
                    PPOverwriteVersion = str;
                }
            }
            catch (Exception e)
            {
                TitanUtil.Log.Error("msg:{0}, stack:{1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, "SetPlayerprefsOverwriteData fail. data=" + inputData);
            }
        }
    }
    
}
