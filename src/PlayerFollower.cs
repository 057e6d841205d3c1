using UnityEngine;

/// <summary>
/// Camera follow: tracks the player's x only, keeping its own y and z from Start.
/// </summary>
public class PlayerFollower : MonoBehaviour {
    
    public GameObject Player;
    Vector3 position;

	// Use this for initialization
	void Start () {
        position = transform.position;
	}

    // Update is called once per game frame, after all updates are done.
    void LateUpdate () {
        position.x = Player.transform.position.x;
        transform.position = position;
    }
}
