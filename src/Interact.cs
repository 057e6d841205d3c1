/*
 * While a collider tagged player is inside this trigger, the prompt is shown and the animator
 * flags are set. The trigger callbacks and Activate only set flags, which FixedUpdate copies each
 * step onto the prompt, the Animator and the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interact : MonoBehaviour {
    public Transform UInter;
    public Animator animator;
    public Button onOff;
    bool isActive;
    bool active;

    // Use this for initialization
    void Start () {
        this.animator = GetComponent<Animator>();
        animator.SetBool("IsActive", false);
        UInter.gameObject.SetActive(isActive);
    }
	
	void FixedUpdate () {
        UInter.gameObject.SetActive(isActive);
        animator.SetBool("IsActive", isActive);
        animator.SetBool("Interacting", active);
        onOff.interactable = active;
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            isActive = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            isActive = false;
            // Leaving also clears the interacting flag, so the button stays non-interactable until
            // Activate runs again.
            active = false;
        }
    }

    public void Activate()
    {
        active = true;
    }
}
