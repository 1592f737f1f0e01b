using UnityEngine;
using System;
using System.IO;
using Game.Utility;

namespace ElvoLix.Download {
	public class  CDnlContainer :CBaseSmallObj {

		private const string C_SplitDirKey = "/";

		E_DownloadStatus FStatus;
	 
		WWW  m_cMainBody;		//主檔下載容器
		
		byte m_byDownloadCount;
		byte m_byNotFoundCount;
		bool m_bDoNotAutoRedownThisTime;
		internal RDnlContainInfo RequestInfo;

		internal bool IsTxtFile{
			get{
				return GlobalFunc.IsTxtFile(PureFileName);
			}
		}

		internal E_DownloadStatus CurrentStatus{
			get{ return FStatus; }
		}

		/// <summary>
		/// Number of attempts made through RecGo, capped at 255.
		/// </summary>
		internal byte DownloadCount{
			get{ return m_byDownloadCount; }
			private set{ m_byDownloadCount = value;}
		}

		/// <summary>
		/// Raised when a WWW error or a text body contains "404 Not Found".
		/// </summary>
		internal byte FileNotFoundCount{
			get{ return m_byNotFoundCount; }
			private set{ m_byNotFoundCount = value;}
		}

		/// <summary>
		/// Set only while download logging is on, for the incompatible-scripts and
		/// already-loaded-bundle errors.
		/// </summary>
		internal bool DoNotAutoRedown{
			get{ return m_bDoNotAutoRedownThisTime; }
			private set{ m_bDoNotAutoRedownThisTime = value;}
		}

		internal string InputFileName{
			get{ return RequestInfo.FInputName; }
		}

		internal string PureFileName{
			get{ return RequestInfo.FTargetname; }
		}
		
		internal string SubUrlDir{
			get{ return RequestInfo.FSubDirPath; }
		}

		internal bool IsKeep{
			get{ return (RequestInfo.FDnlOpt & E_DownloadOption.UseKeeper) == E_DownloadOption.UseKeeper;}
		}

		internal bool IsNoCacheDownload{
			get{ return (RequestInfo.FDnlOpt & E_DownloadOption.NoVersionCtrl) == E_DownloadOption.NoVersionCtrl;}
		}

		internal bool IsFullUrlPath{
			get{ return (RequestInfo.FDnlOpt & E_DownloadOption.IsFullUrlPath) == E_DownloadOption.IsFullUrlPath;}
		}

		internal bool IsU3dBundle{
			get{ return (RequestInfo.FDnlOpt & E_DownloadOption.IsUnity3dPack) == E_DownloadOption.IsUnity3dPack;}
		}

		internal bool NoFixExtension{
			get{ return (RequestInfo.FDnlOpt & E_DownloadOption.DontChgExtension) == E_DownloadOption.DontChgExtension;}
		}

		/// <summary>
		/// True once at least one success callback is registered.
		/// </summary>
		internal bool IsBigAss{
			get{ return null != RequestInfo.FSuccCallBackList && RequestInfo.FSuccCallBackList.Count > 0;}
		}

		/// <summary>
		/// Reads 0 until a WWW is attached.
		/// </summary>
		internal float DownloadProgress{
			get{ 
				if(null == m_cMainBody)
					return 0.0f;
				return m_cMainBody.progress; 
			}
		}


		/// <summary>
		/// Null unless the status is Complete, so a WWW that is still loading or has failed is
		/// never handed out.
		/// </summary>
		public WWW CompleteWWW{
			get{ 
				if(CurrentStatus != E_DownloadStatus.Complete) return null;
				return m_cMainBody;	
			}
		}


		/// <summary>
		/// Names that start with the URL head or the local root path are used whole, flagged
		/// IsFullUrlPath, and get no sub-directory. Otherwise the last '/' segment becomes the
		/// local name. For example, "lib/a.txt" gives "a.txt" with sub-directory "lib", and
		/// "a/b/c.txt" gives "c.txt" with "a/b/"; only the deeper form keeps the trailing slash.
		/// </summary>
		internal static CDnlContainer Create(string strName, E_DownloadOption eOpts, FDnlCallBack fCbSucc, FStrProcOfVoid fCbFailed){
			CDnlContainer cDnl = ScriptableObject.CreateInstance<CDnlContainer>();
			string	strLocalFName = strName;	//若為 lib/a.txt 會先被切換成 a.txt
			string	strSubDir = string.Empty;

			if(strName.IndexOf(HLUA.C_CommUrlHead) == 0 || strName.IndexOf(GlobalFunc.GetLocalRootPath()) == 0){
				eOpts |= E_DownloadOption.IsFullUrlPath;
			}else if(strName.Contains(C_SplitDirKey))
			{
				string[] strSplitTemp = strName.Split(C_SplitDirKey.ToCharArray());
				int iLastIndex = strSplitTemp.Length -1;
				strLocalFName = strSplitTemp[iLastIndex];
				if(strSplitTemp.Length > 2){	//大於 Lib/Name.u3d這種使用檔案夾的檔名
					for(int i = 0; i < iLastIndex; i++)
						strSubDir = strSubDir + strSplitTemp[i] + C_SplitDirKey;
				}else
					strSubDir = strSplitTemp[0];
			}
			// No extension or ".unity3d" marks a bundle. Unless DontChgExtension is set,
			// "ui/main.unity3d" is stored as "main". Any other extension clears an IsUnity3dPack
			// flag the caller passed in.
			string	extendName = Path.GetExtension(strLocalFName);
			if(string.IsNullOrEmpty(extendName) || string.Equals(extendName, ".unity3d")){
				eOpts |= E_DownloadOption.IsUnity3dPack;
				if((eOpts & E_DownloadOption.DontChgExtension) != E_DownloadOption.DontChgExtension && string.Equals(extendName, ".unity3d")){			//某些東方智慧會自動加上副檔名!
					strLocalFName = strLocalFName.Replace(".unity3d", string.Empty);
				}
			}else{
				//如果這次下載目標其實並不是unity3d檔格式..
				if( (eOpts & E_DownloadOption.IsUnity3dPack) == E_DownloadOption.IsUnity3dPack)
					eOpts ^= E_DownloadOption.IsUnity3dPack;
			}


			cDnl.RequestInfo = new RDnlContainInfo(strName, strLocalFName, strSubDir, eOpts, fCbSucc, fCbFailed);
			return cDnl;
		}

		
		/// <summary>
		/// CreateInstance runs this before Create fills RequestInfo, so every new container starts
		/// NotStart with zero counters.
		/// </summary>
		protected override void OnEnable(){
			base.OnEnable();
			
			m_cMainBody = null;
			FStatus = E_DownloadStatus.NotStart;
			DownloadCount = 0;
			FileNotFoundCount = 0;
		}
		
		/// <summary>
		/// The WWW is released before the callback lists are cleared.
		/// </summary>
		protected override void OnDestroy(){
			//先保險一下釋放WWW
			DoFreeWWW();
			RequestInfo.OnDestroy();
			base.OnDestroy();
		}

		void DoFreeWWW(){
			if(null == m_cMainBody)
				return;
			//釋放資源
			try{
				// Only a completed non-text download holds a bundle to unload, and Unload(true)
				// also destroys objects loaded from it. Exceptions are logged so Dispose still
				// runs.
				if(CurrentStatus == E_DownloadStatus.Complete && !IsTxtFile && null != m_cMainBody.assetBundle){
					m_cMainBody.assetBundle.Unload(true);
				}
			}catch(Exception x){
				HLUA.LogError(this, x);
			}
			m_cMainBody.Dispose();
        	m_cMainBody = null;
		}

		/// <summary>
		/// 記錄要求下載的WWW類別物件
		/// </summary>
		internal void RecGo(WWW goMain){
			// Any earlier WWW is freed first, so a retry releases the previous request.
			DoFreeWWW();

			if(null == goMain){
				FStatus = E_DownloadStatus.Error;
				return;
			}
			this.m_cMainBody = goMain;
			// The sum is taken as an int and clamped, so the byte stays at 255 instead of wrapping
			// to 0.
			this.DownloadCount = (byte)Mathf.Min(byte.MaxValue, this.DownloadCount + 1);
			FStatus = E_DownloadStatus.NotFinish;
		}

		/// <summary>
		/// Drops the reference without disposing or unloading it. The caller takes over the WWW,
		/// and later DoFreeWWW or OnDestroy calls leave it alone.
		/// </summary>
		internal void DeattachWWW(){
			this.m_cMainBody = null;
		}

		/// <summary>
		/// 直接下載模式
		/// </summary>
		internal void DoFixDirectDown(bool bIsON){
			// RequestInfo is a struct field, so this edits the stored flags in place.
			if(bIsON)
				RequestInfo.FDnlOpt |= E_DownloadOption.NoVersionCtrl;
			else
				RequestInfo.FDnlOpt &= ~E_DownloadOption.NoVersionCtrl;
		}

		internal void DoUpdateDownloadStatus(){
			// Complete and Error are final here; only RecGo resets them.
			if(FStatus == E_DownloadStatus.Complete || FStatus == E_DownloadStatus.Error)
				return;
			
			if(null == m_cMainBody){
				FStatus = E_DownloadStatus.NotStart;
				return;
			}
			try{
				if(!m_cMainBody.isDone){
					FStatus = E_DownloadStatus.NotFinish;
					return;
				}
				try{
					// A WWW error always ends in Error. The 404 count is kept either way, but
					// logging and DoNotAutoRedown depend on download logging being on.
					if(null != m_cMainBody.error){
						bool bFileNotFFound = false;
						string strErrorMsg = m_cMainBody.error;
						if(strErrorMsg.IndexOf("404 Not Found") >= 0){
							bFileNotFFound = true;
							FileNotFoundCount++;
						}

						if(HLUA.IsDeveLogDownload){
							if(strErrorMsg.IndexOf("could not be loaded because it references scripts that are not compatible with the currently loaded ones.") >= 0){
								HLUA.LogError( InputFileName +" 下載完畢但內容太舊，請Reimport後重新打包！");
								DoNotAutoRedown = true;
							}else if(strErrorMsg.IndexOf("can't be loaded because another AssetBundle with the same files is already loaded") >= 0){
								HLUA.LogError(InputFileName +"已經下載且尚保留在記憶體內，請嘗試使用Keeper的方法載入檔案!");
								DoNotAutoRedown = true;
							}else{
								if(bFileNotFFound)
									HLUA.Log(m_cMainBody.url+" 遠端檔案不存在.");
								else
									HLUA.LogWarning(InputFileName + " 下載失敗 錯誤內容1:" + strErrorMsg);
							}
						}
						FStatus = E_DownloadStatus.Error;
						return;
					}

					// For non-text files, a loaded bundle means success.
					if(!IsTxtFile && null != m_cMainBody.assetBundle){
						FStatus = E_DownloadStatus.Complete;
						return;
					}
					
					// A text file succeeds only if its body is non-empty and lacks "404 Not
					// Found". A body that does contain it also raises FileNotFoundCount.
					if(IsTxtFile){
						if(!string.IsNullOrEmpty(m_cMainBody.text) && !m_cMainBody.text.Contains("404 Not Found")){
							FStatus = E_DownloadStatus.Complete;
						}else{
							if(!string.IsNullOrEmpty(m_cMainBody.text)){
								if(HLUA.IsDeveLogDownload)
									HLUA.LogWarning("下載失敗 錯誤內容2:" + m_cMainBody.text);
								if(m_cMainBody.text.Contains("404 Not Found")){
									FileNotFoundCount++;
								}
							}
							FStatus = E_DownloadStatus.Error;
						}

					}else{
						// A non-text file with no bundle is still taken as Complete.
						FStatus = E_DownloadStatus.Complete;
					}
				}catch(Exception x){
					if(HLUA.IsDeveLogDownload)
						HLUA.LogWarning(x);
					FStatus = E_DownloadStatus.Error;
				}
			}catch(Exception x){
				if(HLUA.IsDeveLogDownload)
					HLUA.LogWarning(x);
				FStatus = E_DownloadStatus.Error;
			}
		
		}
	}
}
