namespace Game.Project.Definition
{
    /// <summary>
    /// Credit history (BankGetCreditHistory) entries: what changed the player's credit, by the
    /// ActionType the records carry (BankData reads 45 as sent and 46 as received).
    /// </summary>
    public static class CreditDefine
    {
        public enum Action
        {
            LOGIN = ActionType.Transfer,
            LOGOUT = ActionType.AcceptTransfer,
            PVP_WIN = ActionType.GmSetBankCredit,
        }
    }
}
