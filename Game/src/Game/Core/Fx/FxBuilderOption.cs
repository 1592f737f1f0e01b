using System;

namespace Game.Core.Fx
{
	/// <summary>
	/// Flags type: None is 0 and Hiding is bit 1.
	/// </summary>
	[Flags]
	public enum FxBuilderOption
	{		
		/// <summary>
		/// 默认。
		/// </summary>
		None	=	0,

		/// <summary>
		/// 隐藏。
		/// </summary>
		Hiding	=	1,
	}
}
