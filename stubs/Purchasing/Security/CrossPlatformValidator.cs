// Stand-in for Unity IAP's receipt validator: a receipt counts only when signed by a key the app holds; this build holds none.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        readonly byte[] googlePublicKey, appleRootCert;
        readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appId)
        {
            this.googlePublicKey = googlePublicKey ?? new byte[0];
            this.appleRootCert = appleRootCert ?? new byte[0];
            this.appId = appId;
        }

        // Refuses every receipt: there is no key to check a signature against, and no store here
        // signs one. The purchase check stays in force.
        public IPurchaseReceipt[] Validate(string unityReceipt)
        {
            if (string.IsNullOrEmpty(unityReceipt))
                throw new IAPSecurityException("empty receipt");
            if (googlePublicKey.Length == 0 && appleRootCert.Length == 0)
                throw new IAPSecurityException("no store key to check the receipt of " + appId + " against");
            throw new IAPSecurityException("receipt not signed by a known store");
        }
    }
}
