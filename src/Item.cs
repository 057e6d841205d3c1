/*
 * Hands the object in its item field to an Inventory on the first click only, using isCollected as
 * the guard, and attaches an inactive Brain at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
    public Item item;
    Inventory inventory;
    bool isCollected;
    public Brain mover;

    // Use this for initialization
    void Start () {
        mover = gameObject.AddComponent<Brain>();
        inventory = GetComponent<Inventory>();
        mover.isActive = false;
    }
	
	// Update is called once per frame
	void Update () {
	}

   public void onClick()
    {
        if (isCollected)
            return;
        isCollected = true;
        // This passes the public item field, not this component itself.
        inventory.addItem(item);
    }
}
