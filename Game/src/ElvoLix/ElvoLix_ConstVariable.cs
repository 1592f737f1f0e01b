namespace ElvoLix
{
	/**
	====================================================================
	打包平台

	功能概述:這接口是給動態更新程序參考用,用來開檔找正確平台打出來的資源
	====================================================================
	*/
	public enum E_BundlePlatform : byte
	{
		/// <summary>
		/// The enum is stored in a byte. None is 0, and the platforms after it count up from
		/// Windows = 1 to webGL = 5.
		/// </summary>
		None = 0,
		Windows,
		webPlayer,
		Android,
		iOS,
		webGL
	}

	/****************************************
	* 檔案功能:     存放自製Unity3d框架主要常數
    ****************************************/
	public static class RunTimeConst
	{
		/// <summary>
		/// 指向Assets的字串
		/// </summary>
		public const string C_U3dAssetDataBase = "Assets/";
		
		/// <summary>
		/// 文字檔名尾碼
		/// </summary>
		public const string C_TxtFileTail = ".txt";
		
		/// <summary>
		/// Lua虛擬機常駐物件名稱
		/// </summary>
		public const string C_MainContainObjName = "ElvoLix_Main";
		/// <summary>
		/// This is the name of the object that shows debug output on screen.
		/// </summary>
		public const string C_guiDebugLogObjName = "ElvoLixScreenDebugShow";

		/****************************************
		* HoLyBase
		****************************************/

		/// <summary>
		/// 在釋放LuaInstantiate物件後等待多少幀, 釋放該物件所使用的Bundle
		/// * 因為Unity本身的釋放機制, 所以應該要延後一段時間後, 才能釋放Bundle
		/// </summary>
		public const int C_WaitBundleReleaseFrame = 3;

		/// <summary>
		/// 等待UI資源下載並快取多少幀開始於畫面呈現
		/// </summary>
		public const int C_WaitFrameStart = 0;

		/// <summary>
		/// 框架範本物件名稱
		/// </summary>
		public const string C_HLUAFrameworkName = "HLUA";

		/*********************************
         * Tolua
         ********************************/
		public const string C_YaciTabKey_Class = "IsYaciClass";
		/// <summary>
		/// These are the table keys that mark a Lua table as a class or as an instance.
		/// </summary>
		public const string C_YaciTabKey_Obj = "IsYaciObj";
	}

} // namespace ElvoLix
