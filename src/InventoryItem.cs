using UnityEngine;

/// <summary>
/// Holds the transform of a UI inventory entry so the panel can show or hide it.
/// </summary>
public class InventoryItem : MonoBehaviour {
    public Brain mover;

    public Transform item;

    // Use this for initialization
    void Start () {
        item = GetComponent<Transform>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
