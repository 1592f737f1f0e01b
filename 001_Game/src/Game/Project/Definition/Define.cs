namespace Game.Project.Definition
{
    /// <summary>
    /// Kinds used by the deposit flow (BillingManager) and the certificate queue (CertificateManager).
    /// </summary>
    public static class Define
    {
        /// <summary>
        /// Steps of a deposit, kept by BillingManager and raised on DepositManager.Event. DEPOSIT_REQUEST_GOLD,
        /// raised once the bought gold is credited, is the deposit panel's UpdateDeposit; the others are
        /// numbered apart from the DepositEvent ids.
        /// </summary>
        public enum DEPOSIT_EVENT_TYPE
        {
            DEPOSIT_REQUEST_GOLD = Game.Project.DepositEvent.UpdateDeposit,
            DEPOSIT_INIT_REQUEST = 101,
            DEPOSIT_PRODUCT_LIST_REQUEST = 102,
            MONTHLYCARD_REQUEST = 103,
            PREPAIDPROMOTION_REQUEST = 104,
            LUCKYDEPOSIT_REQUEST = 105,
            MONTHLYCARD_REQUEST_GOLD = 106,
            PREPAIDPROMOTION_REQUEST_GOLD = 107,
            LUCKYDEPOSIT_REQUEST_GOLD = 108,
            DEPOSIT_FINISH = 109,
        }

        /// <summary>
        /// Certificate kinds, keyed by the message's type: a big-win certificate comes on the certificate chat channel.
        /// </summary>
        public enum CERTIFICATE_TYPE
        {
            BIGWIN = ChatType.CERTIFICATE,
        }
    }
}
