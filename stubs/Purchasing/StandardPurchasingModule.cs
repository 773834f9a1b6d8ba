// Stand-in for Unity IAP's standard module: the one store module, here the billing stand-in.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }
}
