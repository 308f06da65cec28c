using UnityEngine;

namespace UnityEngine.Purchasing
{
    // Demo game inventory that handles consumables being purchased
    [AddComponentMenu("")]    // Hide this component from the Unity "Component" menu
    public class DemoInventory : MonoBehaviour
    {
        // This method is called by the DemoStore when a purchase has succeeded,
        // in other words the "fulfillment" of the purchase. For instance, this
        // component could be the part of the game that counts money, adds credits,
        // or adds items.
        public void Fulfill(string productId)
        {
            // Ids are matched exactly, case included. Any id other than the one listed is logged
            // and grants nothing.
            switch (productId)
            {
                // 100 Gold Coin item
                case "100.gold.coins":
                    Debug.Log("You Got Money!");
                    break;
                default:
                    // For unrecognized productIds, log this!
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                    break;
            }
        }
    }
}
