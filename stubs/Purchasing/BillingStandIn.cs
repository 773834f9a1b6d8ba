// Stand-in for the platform billing service behind Unity IAP: no payment can be made here, so every purchase is declined.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    class BillingStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        int transactions;

        public ProductCollection products { get; private set; }

        public BillingStandIn(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            Product[] all = new Product[definitions.Count];
            for (int i = 0; i < all.Length; i++)
                all[i] = new Product(definitions[i], new ProductMetadata("", 0m, "")) { availableToPurchase = true };
            products = new ProductCollection(all);
        }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("[store] purchase of " + product.definition.id + ": payment declined (no billing on this player)");
            // A real store would show its payment sheet; here every purchase fails at once as
            // declined.
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public PurchaseProcessingResult AnswerPaid(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null) throw new ArgumentException("no such product: " + productId);
            transactions++;
            product.transactionID = "standin-" + transactions;
            product.receipt = "{\"Store\":\"StandInBilling\",\"TransactionID\":\"" + product.transactionID +
                "\",\"Payload\":\"" + product.definition.id + "\"}";
            Debug.Log("[store] purchase of " + productId + " answered paid (test), transaction " + product.transactionID);
            return listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        // Nothing was ever bought from this store, so a restore ends at once with nothing restored.
        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[store] restore: no purchases to restore");
            callback(true);
        }
    }
}
