// Stand-in for the payment side of every billing SDK here (no payment provider): purchases answer
// unpaid. The only way to have one answer paid is a test calling ApproveNextPurchase; nothing in the
// game, its config or the environment can.
namespace com.telveza.mars
{
    public static class PurchaseDesk
    {
        private static int _approved;

        /// <summary>For tests only: the next purchase (of any store stand-in) answers as paid.</summary>
        public static void ApproveNextPurchase()
        {
            _approved++;
        }

        internal static bool TakeApproval()
        {
            if (_approved <= 0)
                return false;
            _approved--;
            return true;
        }
    }
}
