// Stand-in for Unity IAP's product collection: every product, and lookup by id.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        // The product with that id or store id; null where there is none.
        public Product WithID(string id)
        {
            foreach (Product p in all)
                if (p.definition.id == id || p.definition.storeSpecificId == id) return p;
            return null;
        }
    }
}
