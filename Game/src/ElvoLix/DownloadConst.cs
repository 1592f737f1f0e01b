namespace ElvoLix
{
	/// <summary>
	/// 下載的參數
	/// </summary>
	static public class DownloadConst
	{
		/// <summary>
		/// The default base points at the local machine and is used only when no server address is
		/// given.
		/// </summary>
		public const string C_DefaultUrlBase = "http://127.0.0.1/";
		public const string C_PackVerFileName = "PackagesVersion.txt"; // 全部封包版號檔案名稱
		public const string C_UrlHead = "http://";
		/// <summary>
		/// HTTPS is the scheme used when packages must not be altered in transit.
		/// </summary>
		public const string C_UrlHead_SSL = "https://"; // 走HTTPS確保封包不被串改
		public const string C_U3dPackTail = ".unity3d";  //U3d和Pack
	}
} // namespace ElvoLix
