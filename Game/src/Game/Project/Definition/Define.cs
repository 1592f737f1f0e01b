namespace Game.Project.Definition
{
    /// <summary>
    /// Kinds used by the deposit flow (BillingManager) and the certificate queue (CertificateManager).
    /// </summary>
    public static class Define
    {
        /// <summary>
        /// Steps of a deposit, kept by BillingManager and raised on DepositManager.Event: each is the DepositEvent id
        /// its listener waits for (the deposit panel's UpdateDeposit once the bought gold is credited, the product
        /// list's replies that open the monthly card, prepaid promotion and lucky deposit, their purchase replies,
        /// and the unlock at the end of a purchase).
        /// </summary>
        public enum DEPOSIT_EVENT_TYPE
        {
            DEPOSIT_REQUEST_GOLD = Game.Project.DepositEvent.UpdateDeposit,
            DEPOSIT_INIT_REQUEST = Game.Project.DepositEvent.ReplyInitDeposit,
            DEPOSIT_PRODUCT_LIST_REQUEST = Game.Project.DepositEvent.ReplyLoadDeposit,
            MONTHLYCARD_REQUEST = Game.Project.DepositEvent.ReplyLoadMonthlyCard,
            PREPAIDPROMOTION_REQUEST = Game.Project.DepositEvent.ReplyLoadPrepaidPromotion,
            LUCKYDEPOSIT_REQUEST = Game.Project.DepositEvent.ReplyLoadLuckyDeposit,
            MONTHLYCARD_REQUEST_GOLD = Game.Project.DepositEvent.ReplyBuyMonthlyCard,
            PREPAIDPROMOTION_REQUEST_GOLD = Game.Project.DepositEvent.ReplyBuyPrepaidPromotion,
            LUCKYDEPOSIT_REQUEST_GOLD = Game.Project.DepositEvent.ReplyBuyLuckyDeposit,
            DEPOSIT_FINISH = Game.Project.DepositEvent.ReplyUnlockProcess,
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
