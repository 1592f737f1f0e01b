namespace Game.Project.Definition
{
    /// <summary>
    /// Credit history (BankGetCreditHistory) entries: what changed the player's credit.
    /// </summary>
    public static class CreditDefine
    {
        public enum Action
        {
            LOGIN = 1,
            LOGOUT = 2,
            PVP_WIN = 3,
        }
    }
}
