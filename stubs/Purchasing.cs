// Stand-in for Unity IAP (UnityEngine.Purchasing): the product catalogue, store ids, payouts and a
// ConfigurationBuilder that records the products it is given. No store is reached, no purchase
// is made and nothing is paid.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public class StoreID
    {
        public string store;
        public string id;
        public StoreID(string store, string id) { this.store = store; this.id = id; }
    }

    public class ProductCatalogPayout
    {
        public string typeString;
        public string subtype;
        public double quantity;
        public string data;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs { get; } = new List<StoreID>();
        public List<ProductCatalogPayout> Payouts { get; } = new List<ProductCatalogPayout>();
    }

    public class ProductCatalog
    {
        public List<ProductCatalogItem> allProducts { get; } = new List<ProductCatalogItem>();

        /// <summary>Leaves out products with no id.</summary>
        public IEnumerable<ProductCatalogItem> allValidProducts => allProducts.Where(p => !string.IsNullOrWhiteSpace(p.id));
    }

    /// <summary>Each store's own id for one product, by store name.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) ids[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PayoutDefinition
    {
        public string typeString { get; }
        public string subtype { get; }
        public double quantity { get; }
        public string data { get; }

        public PayoutDefinition(string typeString, string subtype, double quantity, string data)
        {
            this.typeString = typeString;
            this.subtype = subtype;
            this.quantity = quantity;
            this.data = data;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
        /// <summary>
        /// The stub keeps the whole IDs table and chooses no store. Unity's builder resolves it
        /// into the single store-specific id for the store in use.
        /// </summary>
        public IDs storeIDs;
        public PayoutDefinition[] payouts;
    }

    public class ConfigurationBuilder
    {
        public List<ProductDefinition> products { get; } = new List<ProductDefinition>();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs, PayoutDefinition[] payouts)
        {
            products.Add(new ProductDefinition { id = id, type = type, storeIDs = storeIDs, payouts = payouts });
            return this;
        }
    }
}
