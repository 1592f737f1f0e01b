/*
 * Holds one download request's names, option flags and lists of success and failure callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Utility;

namespace ElvoLix.Download {
	public struct RDnlContainInfo{
		internal string 				FInputName;
		internal string 				FTargetname;
		internal string 				FSubDirPath;
		internal E_DownloadOption		FDnlOpt;
		//--
		internal List<FDnlCallBack> 	FSuccCallBackList;
		internal List<FStrProcOfVoid> 	FFailedCallBackList;

		//建構子
		internal RDnlContainInfo(string strInputName, string strPureFileName, string strSubDir, E_DownloadOption opts,
		                         FDnlCallBack fCbSucc, FStrProcOfVoid fCbFailed){
			FInputName = strInputName;
			FTargetname = strPureFileName;
			FSubDirPath = strSubDir;
			FDnlOpt = opts;
			// A struct constructor must assign every field before calling AddSuccDo or
			// AddFailedDo, so the lists start as null here.
			FSuccCallBackList = null;
			FFailedCallBackList = null;
			AddSuccDo(fCbSucc);
			AddFailedDo(fCbFailed);
		}
		internal void OnDestroy(){
			if(null != FSuccCallBackList){
				FSuccCallBackList.Clear();	
			}
			FSuccCallBackList = null;
			if(null != FFailedCallBackList){
				FFailedCallBackList.Clear();
			}
			FFailedCallBackList = null;
		}
		/// <summary>
		/// 加入WWW下載成功的函數
		/// </summary>
		/// <param name="fCbSucc"></param>
		internal void AddSuccDo(FDnlCallBack fCbSucc){
			// Null callbacks are ignored, a delegate already in the list is not added twice, and
			// the list is made on first use. Because this is a struct, a copy that adds to a
			// still-null list gets its own list, which the original never sees.
			if(null == fCbSucc)
				return;

			if(null == FSuccCallBackList)
				FSuccCallBackList = new List<FDnlCallBack>();

			if(!FSuccCallBackList.Contains(fCbSucc))
				FSuccCallBackList.Add(fCbSucc);
		}

		internal void AddFailedDo(FStrProcOfVoid fCbFailed){
			if(null == fCbFailed)
				return;
			if(null == FFailedCallBackList)
				FFailedCallBackList = new List<FStrProcOfVoid>();

			if(!FFailedCallBackList.Contains(fCbFailed))
				FFailedCallBackList.Add(fCbFailed);
		}

	}
}
