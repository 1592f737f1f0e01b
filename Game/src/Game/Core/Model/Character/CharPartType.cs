/*
 * Numbers the parts a character is built from.
 */
namespace Game.Core.Model.Character
{
    public enum CharPartType
    {
        /// <summary>
        /// Base is the default value, 0.
        /// </summary>
        Base    = 0,
        
        Body	= 1,

        Face	= 2,

        Hair	= 3,

        Mouth	= 4

    }
}
