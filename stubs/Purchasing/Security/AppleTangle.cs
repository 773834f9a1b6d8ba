// Stand-in for the Apple root certificate Unity IAP generates into a project: this build holds none.
namespace UnityEngine.Purchasing.Security
{
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
