// Stand-in for the Mars SDK's Google in-app billing bridge (not Google Play): the store initialises,
// but no payment is ever made; every purchase answers as cancelled by the user (unpaid). Only a
// test's own call to PurchaseDesk.ApproveNextPurchase makes the next purchase answer as paid; a paid
// purchase is reported to the Mars service (POST <service>pay: pid, key), whose billing then
// credits it when the game asks for its gold.
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace com.telveza.mars
{
    public class GooglePlatform
    {
        public delegate void dEventProcess();

        public static dEventProcess doEventInitSucceeded;
        public static dEventProcess doEventInitFailed;
        public static dEventProcess doEventUserCanceled;
        public static dEventProcess doEventPurchaseFailed;
        public static dEventProcess doEventPurchaseSucceeded;
        public static dEventProcess doEventRequestGold;
        public static dEventProcess doEventDeviceNotSupportGooglePlayService;
        public static dEventProcess doEventMissGoogleAccount;
        public static dEventProcess doEventRSAKeyNotMatch;

        private static GooglePlatform _instance;
        // Paid orders whose gold request could not be raised yet (no handler was set).
        private static readonly List<string> _unreportedOrders = new List<string>();
        private bool _supplied;

        public static GooglePlatform Instance()
        {
            if (_instance == null)
                _instance = new GooglePlatform();
            return _instance;
        }

        private static void Raise(dEventProcess handler)
        {
            if (handler != null)
                handler();
        }

        /// <summary>Connects to the store with the app's public key; an empty key does not match.</summary>
        public void InitGoogleIAB(string rsaPublicKey)
        {
            if (string.IsNullOrEmpty(rsaPublicKey))
            {
                SdkMessages.Post(() =>
                {
                    Raise(doEventRSAKeyNotMatch);
                    Raise(doEventInitFailed);
                });
                return;
            }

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

        /// <summary>The purchase sheet; the SDK connects to the store itself if InitGoogleIAB has not run.</summary>
        public void DoPurchase(string productKey)
        {
            Debug.Log("[GooglePlay] purchase sheet for product " + productKey);
            AnswerPurchase("google:" + productKey, productKey);
        }

        /// <summary>Raises the gold request for paid orders that have not been reported yet.</summary>
        public void RequestUJOrderList()
        {
            SdkMessages.Post(() =>
            {
                while (_unreportedOrders.Count > 0 && doEventRequestGold != null)
                {
                    Debug.Log("[GooglePlay] unreported paid order " + _unreportedOrders[0]);
                    _unreportedOrders.RemoveAt(0);
                    Raise(doEventRequestGold);
                }
            });
        }

        /// <summary>Tells the Mars service the signed-in player paid for the product.</summary>
        private static void ReportPaid(string productKey)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "pid", MarsFunction.GetPlayerId() }, { "key", productKey } });
            using (var http = new HttpClient())
            {
                HttpResponseMessage answer = http.PostAsync(MarsService.ServiceUrl + "pay", form).Result;
                Debug.Log("[GooglePlay] paid order reported: " + (int)answer.StatusCode);
            }
        }

        /// <summary>The answer of a purchase (store or web billing), through these events.</summary>
        internal static void AnswerPurchase(string order, string productKey = null)
        {
            bool paid = PurchaseDesk.TakeApproval();
            Debug.Log("[GooglePlay] order " + order + (paid ? ": paid (approved by a test)" : ": cancelled, not paid"));
            if (paid && productKey != null)
                ReportPaid(productKey);
            SdkMessages.Post(() =>
            {
                if (!paid)
                {
                    Raise(doEventUserCanceled);
                    return;
                }

                Raise(doEventPurchaseSucceeded);
                if (doEventRequestGold != null)
                    Raise(doEventRequestGold);
                else
                    _unreportedOrders.Add(order);
            });
        }
    }
}
