using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace ElvoLix.Download
{
	//管理原資料 \ 下載參數
	[ComVisible(false)]
	[Flags]
	public enum E_DownloadOption
	{
		/// <summary>
		/// Options are bit flags and can be combined.
		/// </summary>
		None         = 0x00,

		/// <summary>
		/// 將下載緩衝快取起來, 未來直接使用
		/// </summary>
		UseKeeper    = 0x01,

		/// <summary>
		/// 是下載Unity打包檔
		/// </summary>
		IsUnity3dPack  = 0x02,

		/// <summary>
		/// 無需版本控制
		/// </summary>
		NoVersionCtrl = 0x04,

		/// <summary>
		/// 傳入的是完整URL路徑
		/// </summary>
		IsFullUrlPath = 0x08,

		/// <summary>
		/// 不改變副檔名稱
		/// </summary>
		DontChgExtension = 0x10,

		/// <summary>
		/// 預設解析方式
		/// </summary>
		Default = (None | UseKeeper | IsUnity3dPack),
	};

	///<summary>
	///檔案下載狀態
	///</summary>
	public enum E_DownloadStatus
	{
		///<summar>尚未下載</summar>
		NotStart,

		///<summar>尚未完成</summar>
		NotFinish,

		///<summar>有錯誤</summar>
		Error,

		///<summar>下載完成</summar>
		Complete,

		///<summar>排隊等候下載 (尚未開始)</summar>
		Waiting = NotStart,
	}
}; //namespace ElvoLix.Download
