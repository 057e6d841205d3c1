/*
 * Moves a 2D player from keyboard and touch input. Update reads input into moveX and jump.
 * FixedUpdate applies them to the Rigidbody2D, refreshes ground contact with an overlap circle at
 * groungCheck and flips the sprite. The space-bar jump in Update uses the ground state from the
 * latest physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
    
    public float Speed;
    Rigidbody2D rb;
    Animator animator;
    float moveX;
    float jump;
    bool jumpable;
    bool facingRight = true;

    public Transform groungCheck;
    public LayerMask whatIsGround;
    float groundRadius = 0.2f;
    public float JumpForce;

    private Vector2 touchOrigin = -Vector2.one;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        // Keyboard jumps and touches are read in Update because GetKeyDown and a touch's Began
        // and Ended phases last one rendered frame, which FixedUpdate can miss.
        if (jumpable && Input.GetKeyDown(KeyCode.Space))
            rb.AddForce(new Vector2(0, JumpForce));

        if (Input.touchCount > 0)
        {
          Touch touch = Input.touches[0];

          // A touch steers when it is in the right or left quarter of the screen and above one
          // fifth of the screen width in height; any other touch is tracked as a swipe.
          if (touch.position.x > 3 * Screen.width / 4 && touch.position.y > Screen.width / 5)
            {
            moveX = 1;
          }
          else if (touch.position.x < Screen.width / 4 && touch.position.y > Screen.width / 5)
            {
            moveX = -1;
          }
          else if (touch.phase == TouchPhase.Began)
          {
            touchOrigin = touch.position;
          }
          else if (touch.phase == TouchPhase.Ended && touchOrigin.y >= 0)
          {
            Vector2 touchEnd = touch.position;
            float y = touchEnd.y - touchOrigin.y;

            if (y > 0) {
              jump = 1;
            }
          }

        }
        else {

          // moveX and jump are cleared only when no finger is down, so a held side touch keeps the
          // player moving.
          moveX = 0;
          jump = 0;
        }
    }

    private void FixedUpdate()
    {
        jumpable = Physics2D.OverlapCircle(groungCheck.position, groundRadius, whatIsGround);
        
        if (jump > 0 && jumpable)
        {
            rb.velocity = new Vector2(moveX * Speed, JumpForce);
            animator.SetBool("Grounded", false);
        }
        else
        {
            animator.SetBool("Grounded", jumpable);
        }
        animator.SetFloat("Speed", Mathf.Abs(moveX));
        // This runs after the jump branch, so it keeps that branch's vertical JumpForce and writes
        // the same x.
        rb.velocity = new Vector2(moveX * Speed, rb.velocity.y);
        if (moveX > 0 && !facingRight)
        {
            turn();
        }
        else if (moveX < 0 && facingRight)
        {
            turn();
        }
    }

    void OnCollisionEnter (Collision col)
    {
        if(col.gameObject.name == "floor")
        {
            jumpable = true;
        }
    }

    void LateUpdate () {
    }

    void turn()
    {
        facingRight = !facingRight;
        Vector2 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;
    }
}
