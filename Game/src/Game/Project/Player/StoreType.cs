/*
 * Selects which store StoreManager.SetCurrentStoreList points at. NONE selects nothing.
 */
namespace Game.Project.Player
{
    public enum StoreType
    {
        NONE = 0,
        GOLD,
        BONUS,
    }
}
