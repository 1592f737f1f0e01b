// Stand-in for the Taiwan Mobile billing SDK (not the real one): it initialises, and every purchase
// answers as cancelled (unpaid) unless a test approved it with PurchaseDesk.ApproveNextPurchase.
using UnityEngine;

namespace com.telveza.mars
{
    public class TWMTTGPlatform
    {
        public delegate void dEventProcess();

        public static dEventProcess doEventInitSucceeded;
        public static dEventProcess doEventInitFailed;
        public static dEventProcess doEventUserCanceled;
        public static dEventProcess doEventPurchaseFailed;
        public static dEventProcess doEventPurchaseSucceeded;
        public static dEventProcess doEventRequestGold;

        private static TWMTTGPlatform _instance;
        private bool _supplied;

        public static TWMTTGPlatform Instance()
        {
            if (_instance == null)
                _instance = new TWMTTGPlatform();
            return _instance;
        }

        private static void Raise(dEventProcess handler)
        {
            if (handler != null)
                handler();
        }

        public void Init()
        {
            SdkMessages.Post(() =>
            {
                _supplied = true;
                Raise(doEventInitSucceeded);
            });
        }

        public bool IsSupplied()
        {
            return _supplied;
        }

        public void DoPurchase(string productKey)
        {
            if (!_supplied)
            {
                SdkMessages.Post(() => Raise(doEventPurchaseFailed));
                return;
            }

            bool paid = PurchaseDesk.TakeApproval();
            Debug.Log("[TaiwanMobile] purchase of product " + productKey + (paid ? ": paid (approved by a test)" : ": cancelled, not paid"));
            SdkMessages.Post(() =>
            {
                if (!paid)
                {
                    Raise(doEventUserCanceled);
                    return;
                }
                Raise(doEventPurchaseSucceeded);
                Raise(doEventRequestGold);
            });
        }
    }
}
