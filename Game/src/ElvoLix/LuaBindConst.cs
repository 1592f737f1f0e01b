namespace ElvoLix
{
	/// <summary>
	/// LuaFunc數據使用的常數
	/// </summary>
	static public class LuaBindConst
	{
		/// <summary>
		/// 解析Json檔附檔名
		/// </summary>
		public const string C_jsonFileTail = ".json";

		/// <summary>
		/// LuaFunc數據使用的json檔名稱
		/// </summary>
		public const string C_LuaFuncDataName = "LuaFuncDetail";

		/// <summary>
		/// Ngui執行項目對應Index的json檔名稱
		/// </summary>
		public const string C_BindNumDataName = "NguiToFuncNum";

		/// <summary>
		/// 編輯器用的工作目錄
		/// </summary>
		public const string C_EditorDataFolder = "ElvoLix/Editor/EditorData/";
	}
}
