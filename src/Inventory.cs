/*
 * Keeps collected items as UI entries under inventoryPanel and opens or closes that panel. addItem
 * makes an entry from the prefab with the picked-up item's name and sprite. onClick flips the open
 * flag, which FixedUpdate pushes to both animators and which the panel controller reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour {

    public Animator animator;
    bool IsOpen;
    public Transform Backpack;
    public Transform inventoryPanel;
    public Animator inventoryAnimator;
    public List<InventoryItem> inventory;
    public GameObject inventoryItemPrefab;
    GameObject inventoryItem;
    public float distanceBetween = 100;
    public float itemMaxAmmount = 10;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        Backpack = GetComponent<Transform>();
        inventory = new List<InventoryItem>();
        inventoryAnimator = inventoryPanel.GetComponent<Animator>();
    }
	
	void FixedUpdate () {
        inventoryAnimator.SetBool("IsOpen", IsOpen);
        animator.SetBool("IsOpen", IsOpen);
	}

    public void addItem(Item item)
    {
        inventoryItem = Instantiate(inventoryItemPrefab);
        inventoryItem.name = item.name;
        inventoryItem.GetComponent<UnityEngine.UI.Image>().sprite = item.GetComponent<SpriteRenderer>().sprite;
        inventoryItem.transform.SetParent(inventoryPanel.transform);
        inventory.Add(inventoryItem.GetComponent<InventoryItem>());
        // Each entry is anchored further left as the count rises: with itemMaxAmmount 10, the
        // third entry sits at x 1 - 3/10 = 0.7, vertically centred.
        inventoryItem.GetComponent<RectTransform>().anchorMax = new Vector2(1-(inventory.Count/(itemMaxAmmount)),0.5f);
        inventoryItem.GetComponent<RectTransform>().anchorMin = inventoryItem.GetComponent<RectTransform>().anchorMax;
        // The offset is zeroed so the entry sits exactly on the anchor point set just above.
        inventoryItem.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        inventoryItem.SetActive(true);
    }

    public void onClick()
    {
        IsOpen = !IsOpen;
        inventoryPanel.GetComponent<inventoryPanelController>().isOpen = IsOpen;
    }

    public void inventoryItemClic()
    {

    }
}
