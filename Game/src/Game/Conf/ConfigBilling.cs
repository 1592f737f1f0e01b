namespace Game.Conf
{
    /// <summary>
    /// Billing settings: the store, the MyCard plug-in switches and the Google IAB public key.
    /// </summary>
    public sealed class ConfigBilling : UnityEngine.ScriptableObject
    {
        [UnityEngine.SerializeField]
        private BillingType _billingType = BillingType.Google;
        [UnityEngine.SerializeField]
        private bool _ujPluginTestMode;
        [UnityEngine.SerializeField]
        private int _ujPluginMyCard;
        [UnityEngine.SerializeField]
        private string _googleIABRsa;

        public BillingType BillingType { get { return _billingType; } }

        public bool UJPluginTestMode { get { return _ujPluginTestMode; } }

        public int UJPluginMyCard { get { return _ujPluginMyCard; } }

        public string GoogleIABRsa { get { return _googleIABRsa; } }
    }
}
