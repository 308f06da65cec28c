using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public static class IAPConfigurationHelper {
		public static void PopulateConfigurationBuilder(
			ref ConfigurationBuilder builder,
			ProductCatalog catalog
		) {
			// Only products in allValidProducts are added to the builder.
			foreach(var product in catalog.allValidProducts) {
				// Add store ids to product definitions
				// Demonstrates how to add product IDs which differ per store, but
				// resolve to the same product on each store.
				// Note: Just add the full set of store IDs supported by your products
				// to the builder. The default IdentifierResolution configuration will
				// ensure that purchasing succeeds regardless of the storeID.
				// Multiple store IDs is normally not required, but is supported here
				// as a demonstration.
				IDs ids = null;
				// ids stays null for products with no store-specific IDs.
				if(product.allStoreIDs.Count > 0) {
					ids = new IDs();
					foreach(StoreID id in product.allStoreIDs) {
						// Each store gets its own entry, mapping that store's id to this product.
						ids.Add(id.id, new [] { id.store });
					}
				}
				// Add this product to the builder
				var pdfs = new List<PayoutDefinition>();

				// Payouts are copied field by field. A product without payouts gets an empty
				// array.
				foreach(var payout in product.Payouts) {
					pdfs.Add( new PayoutDefinition(payout.typeString, payout.subtype, payout.quantity, payout.data ));
				}
				builder.AddProduct(
					product.id, 
					product.type,
					ids, //ids
					pdfs.ToArray() 
				);
			}
		}
	}
}
