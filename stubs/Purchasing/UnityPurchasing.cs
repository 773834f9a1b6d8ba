// Stand-in for Unity IAP's entry: Initialize connects the game's listener to the billing stand-in.
using System;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static BillingStandIn store;

        // The store answers at once: every product of the builder, available, with no price known.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new BillingStandIn(listener, builder.products);
            Debug.Log("[store] initialized with " + store.products.all.Length + " products");
            listener.OnInitialized(store, store);
        }

        // Test-only: makes the store answer a purchase of productId as paid, sending ProcessPurchase
        // with a receipt. Nothing in the game or the host calls it; the receipt is signed by no
        // store key, so the game's receipt check still refuses it.
        public static PurchaseProcessingResult SimulatePaidPurchaseForTests(string productId)
        {
            if (store == null) throw new InvalidOperationException("the store is not initialized");
            return store.AnswerPaid(productId);
        }
    }
}
