// Stand-in for Unity IAP's store callback interface (a store's way back into the purchasing system); the game only declares one.
namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreCallback
    {
    }
}
