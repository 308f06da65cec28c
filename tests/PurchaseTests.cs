/*
 * Checks that catalogue items become builder products with their store ids and payouts. Also
 * checks that the demo inventory grants an item only for its exact id, reading the result from
 * console output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : SceneTest {
    [Fact]
    public void catalogueProductsReachTheBuilderWithTheirStoreIdsAndPayouts() {
        var catalog = new ProductCatalog();
        var coins = new ProductCatalogItem { id = "100.gold.coins", type = ProductType.Consumable };
        coins.allStoreIDs.Add(new StoreID("GooglePlay", "gold.google"));
        coins.allStoreIDs.Add(new StoreID("AppleAppStore", "gold.apple"));
        // The quantity 100 comes back from the builder as 100.0.
        coins.Payouts.Add(new ProductCatalogPayout { typeString = "Currency", subtype = "Gold", quantity = 100, data = "bag" });
        catalog.allProducts.Add(coins);
        catalog.allProducts.Add(new ProductCatalogItem { id = "no.ads", type = ProductType.NonConsumable });
        // An item with an empty id is dropped, so only two products reach the builder.
        catalog.allProducts.Add(new ProductCatalogItem { id = "" });
        var builder = new ConfigurationBuilder();
        IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, catalog);
        Assert.Equal(new[] { "100.gold.coins", "no.ads" }, builder.products.Select(p => p.id));
        var gold = builder.products[0];
        Assert.Equal(ProductType.Consumable, gold.type);
        Assert.Equal(new Dictionary<string, string> { ["GooglePlay"] = "gold.google", ["AppleAppStore"] = "gold.apple" },
            gold.storeIDs.ToDictionary(p => p.Key, p => p.Value));
        var payout = Assert.Single(gold.payouts);
        Assert.Equal(("Currency", "Gold", 100.0, "bag"), (payout.typeString, payout.subtype, payout.quantity, payout.data));
        // An item with no store IDs gets a null map rather than an empty one, while its payouts
        // are an empty list.
        Assert.Null(builder.products[1].storeIDs);
        Assert.Empty(builder.products[1].payouts);
    }

    [Fact]
    public void fulfillGrantsOnlyAnExactlyMatchingId() {
        var inventory = new GameObject("Inventory").AddComponent<DemoInventory>();
        Assert.Equal("You Got Money!", logOf(() => inventory.Fulfill("100.gold.coins")).Trim());
        // Matching is case-sensitive, so a change of case alone gives the unrecognized message.
        Assert.Equal("Unrecognized productId \"100.Gold.Coins\"", logOf(() => inventory.Fulfill("100.Gold.Coins")).Trim());
    }
}
