using Game.Core.Common;

namespace Game.Core.Model.Character
{
	/// <summary>
	/// Character exception; numbers are the CharExceptionNo codes.
	/// </summary>
	public sealed class CharException : ExceptionBase
	{
		public CharException(int no, params object[] args) : base(no, args) {}

		/// <summary>
		/// Codes without a text give an empty message; the part or clip codes need args[0].
		/// </summary>
		protected override string ToMessage(int no, params object[] args)
		{
			switch (no) {
			case CharExceptionNo.NO_PART_TO_LOAD:		return string.Format("No '{0}' part to load", args[0]);
			case CharExceptionNo.NO_PART_LOADED:		return string.Format("No '{0}' part loaded", args[0]);
			case CharExceptionNo.NO_ANIM_CLIP_TO_LOAD:	return string.Format("No '{0}' anim clip to load", args[0]);
			case CharExceptionNo.NO_ANIM_CLIP_LOADED:	return string.Format("No '{0}' anim clip loaded", args[0]);
			}
			return string.Empty;
		}
	}
}
