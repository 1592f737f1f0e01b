namespace Game.Core.Audio
{
	/// <summary>
	/// Values are fixed, so reorder none if they index channels.
	/// </summary>
	public enum AudioType
	{
		/// <summary>
		/// Bgm。
		/// </summary>
		Bgm		= 0,

		/// <summary>
		/// Sfx。
		/// </summary>
		Sfx		= 1,

		/// <summary>
		/// Voice。
		/// </summary>
		Voice	= 2,

		/// <summary>
		/// Main。
		/// </summary>
		Main	= 3
	}
}
