// Stand-in for Unity IAP's enums: product types, purchase results and failure reasons.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined, UserCancelled, ProductUnavailable, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }
}
