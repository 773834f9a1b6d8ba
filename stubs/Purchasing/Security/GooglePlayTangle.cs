// Stand-in for the Google Play key Unity IAP generates into a project: this build holds no key.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
