/*
 * Numbers the kinds of character.
 */
namespace Game.Core.Model.Character
{
	public enum CharType
	{
		/// <summary>
		/// The default value, 0, is Avg.
		/// </summary>
		Avg	 = 0,
		Bat	 = 1,
		Sdx  = 2
	}
}
