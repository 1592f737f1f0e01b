namespace Game.Core.Asset
{
	/// <summary>
	/// Ordered by progress: init, preload, dependency download, then file download.
	/// </summary>
	internal enum LoadFileState
	{
		/// <summary>
		/// 初始化。
		/// </summary>
		Init	= 0,
		
		/// <summary>
		/// 正在进行资源预载。
		/// </summary>
		DoLoad = 1,

		/// <summary>
		/// 正在下载依赖资源。
		/// </summary>
		DoAbdDownload	= 2,

		/// <summary>
		/// 正在下载文件。
		/// </summary>
		DoFileDownload	= 3
		
	}
}
