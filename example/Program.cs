// Plays Unity's part for the scripts: creates the objects, runs frames at 30 fps, feeds touches
// and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using app;
using app.manager;

Screen.width = 1080;
Screen.height = 1920;
var manager = new GameObject("Manager");
manager.AddComponent<DeltaTimeController>();
var touch = manager.AddComponent<TouchEventHandler>();
touch.onBeginDrag += () => Console.WriteLine($"frame {Time.frameCount}: begin drag at {touch.tapWorldPoint2D}");
touch.onDrag += () => Console.WriteLine($"frame {Time.frameCount}: drag to {touch.tapWorldPoint2D}");
touch.onEndDrag += () => Console.WriteLine($"frame {Time.frameCount}: end drag at {touch.tapWorldPoint2D}");

// The damage number prefab, as an asset holds it: inactive, outside the scene, its serialized
// fields set by the loader.
var prefab = new GameObject("Number");
// The object is deactivated before any component is added, so AddComponent finds it inactive and
// sends no Awake to the prefab's NumberControl.
prefab.SetActive(false);
var numberPrefab = prefab.AddComponent<NumberControl>();
var images = new SpriteRenderer[4];
for (int i = 0; i < images.Length; i++) {
    var digit = new GameObject("Digit" + i);
    digit.transform.SetParent(prefab.transform);
    images[i] = digit.AddComponent<SpriteRenderer>();
}
// SetSerializedField throws ArgumentException unless the name matches a public or [SerializeField]
// field that is not readonly.
Engine.SetSerializedField(numberPrefab, "Images", images);
Engine.SetSerializedField(numberPrefab, "Sprites", Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
var pool = new ObjectPool(numberPrefab, manager.transform);
var number = pool.request<NumberControl>(manager.transform);
number.set(305, Color.red);
// getChildren is reversed, so the digit of the last child prints first, and digit objects that are
// not active are left out.
var digits = number.gameObject.getChildren().Reverse().Where(d => d.activeSelf).Select(d => d.GetComponent<SpriteRenderer>().sprite.name);
Console.WriteLine("number shows " + string.Concat(digits) + ", pooled: " + pool.count);

// A touch lands in the lower left, moves right for three frames and lifts.
var landing = new Vector2(200, 400);
for (int frame = 0; pool.count > 0; frame++) {
    var position = landing + new Vector2(60, 0) * frame;
    // A touch is given only on frames 0 to 3. It lands at (200, 400) and moves 60 px right each
    // frame, so on frame 3 it is at (380, 400). From frame 4 on the array is empty, which stands
    // for the lift.
    Input.touches = frame < 4 ? new[] { new Touch { position = position, rawPosition = landing } } : new Touch[0];
    Input.mousePosition = position;
    Engine.RunFrame(1 / 30f);
}
Console.WriteLine($"frame {Time.frameCount}: the number went back to its pool, pooled: {pool.count}");

var inventory = new GameObject("Inventory").AddComponent<DemoInventory>();
inventory.Fulfill("100.gold.coins");
inventory.Fulfill("500.gems");

var catalog = new ProductCatalog();
var coins = new ProductCatalogItem { id = "100.gold.coins", type = ProductType.Consumable };
coins.allStoreIDs.Add(new StoreID("GooglePlay", "gold100.google"));
coins.allStoreIDs.Add(new StoreID("AppleAppStore", "gold100.apple"));
coins.Payouts.Add(new ProductCatalogPayout { typeString = "Currency", subtype = "Gold", quantity = 100 });
catalog.allProducts.Add(coins);
catalog.allProducts.Add(new ProductCatalogItem { id = "no.ads", type = ProductType.NonConsumable });
var builder = new ConfigurationBuilder();
IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, catalog);
foreach (var product in builder.products) {
    var ids = product.storeIDs == null ? "none" : string.Join(", ", product.storeIDs.Select(s => s.Key + "=" + s.Value));
    var payouts = string.Join(", ", product.payouts.Select(p => $"{p.quantity} {p.subtype} {p.typeString}").DefaultIfEmpty("none"));
    Console.WriteLine($"product {product.id} ({product.type}): store ids {ids}; payouts {payouts}");
}
