/*
 * Keeps a Text on the same object showing how many helmets are in the inventory, and refreshes it
 * each time the inventory changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelmentCountDsiplay : MonoBehaviour
{
    public Text txt
    {
        get
        {
            // Looks up the Text component again on every access.
            return GetComponent<Text>();
        }
    }

    void Awake()
    {
        // The count is written only on an inventory update or a direct UpdateCount call, not when
        // the object wakes.
        InventoryController.ActionInventoryUpdated += HandleActionInventoryUpdated;
    }

    void OnDestroy()
    {
        InventoryController.ActionInventoryUpdated -= HandleActionInventoryUpdated;
    }

    public void UpdateCount()
    {
        txt.text = Singletone<InventoryController>.Instance.GetItemQuantity(ST_Item.Helmet).ToString();
    }

    void HandleActionInventoryUpdated()
    {
        UpdateCount();
    }
}
