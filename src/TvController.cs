/*
 * Drives the TvIsOn animator flag through TvToggle, and shows the interact object while any
 * collider is inside this trigger.
 */
using UnityEngine;

public class TvController : MonoBehaviour {
    public bool IsOn;
    public Transform interact;
    public Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	void FixedUpdate () {
        animator.SetBool("TvIsOn", IsOn);
	}

    public void TvToggle()
    {
        IsOn = !IsOn;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        interact.gameObject.SetActive(true);
      }

    private void OnTriggerExit2D(Collider2D other)
    {

        interact.gameObject.SetActive(false);
    }
}
