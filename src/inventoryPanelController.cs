/*
 * Shows or hides each collected InventoryItem's transform according to isOpen, which
 * Inventory.onClick sets.
 */
using UnityEngine;

public class inventoryPanelController : MonoBehaviour {

    public bool isOpen;
    public InventoryItem[] collectedItems;
    public Transform inventory;

	// Use this for initialization
	void Start () {
		
	}

    void FixedUpdate()
    {
        if (inventory.GetComponent<Inventory>().inventory.Count > 0)
        {
            // Inactive children are included, so hidden entries are found again when the panel
            // reopens.
            collectedItems = GetComponentsInChildren<InventoryItem>(true);
            for(int i=0; i<=collectedItems.Length-1;i++)
            {
                collectedItems[i].item.gameObject.SetActive(isOpen);
            }
        }
    }
}
