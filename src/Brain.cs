/*
 * Steers a Rigidbody2D toward a point given through setTarget. Each physics step picks a direction
 * of -1, 0 or 1 per axis, sets the velocity from it and reports arrival in inTarget. The compared
 * position is cached in Start and refreshed in LateUpdate, so FixedUpdate uses the transform as it
 * was at the end of the last frame.
 */
using UnityEngine;

public class Brain : MonoBehaviour {
    /// <summary>
    /// Multiplied by speed to give the dead zone around the target; with speed 5 an axis counts as
    /// reached within 0.05 units.
    /// </summary>
    public float nearEnough = 0.01f;
    public bool inTarget;

    public bool isInTarget {
        get { return inTarget; }
        set { inTarget = value; }
    }

    Vector2 position;

    public bool isActive {
        get { return active; }
        set { active = value; }
    }
    public bool active;
    bool animated;
    public float speed;

    Vector2 moveTarget;
    Rigidbody2D rigidBody;
    public bool flyable;
    Vector2 direction;
    Animator characterAnimator;

    public bool Turnable;

    [Tooltip("If the character is facing right by default.")]
    public bool facingRight;

    // Use this for initialization
    public virtual void Start() {
        position = transform.position;
        rigidBody = GetComponent<Rigidbody2D>();
        if (GetComponent<Animator>()) {
            animated = true;
            characterAnimator = GetComponent<Animator>();
        }

    }

    public virtual void FixedUpdate() {
        if (active) {

            // With target x 3 and speed 5, the band is 2.95 to 3.05, so a position of 3.04 gives
            // direction.x 0 and a position of 3.1 gives -1.
            if (moveTarget.x + nearEnough * speed < position.x) {
                direction.x = -1;

            } else if (moveTarget.x - nearEnough * speed > position.x) {
                direction.x = 1;

            } else {
                direction.x = 0;
            }

            if (moveTarget.y + nearEnough * speed < position.y) {
                direction.y = -1;

            } else if (moveTarget.y - nearEnough * speed > position.y) {
                direction.y = 1;

            } else {
                direction.y = 0;
            }

            // Flying characters move and must settle on both axes; the others keep their current
            // vertical velocity and arrive on x alone.
            if (flyable) {
                rigidBody.velocity = direction * speed;
                if (direction == Vector2.zero) {
                    inTarget = true;
                } else {
                    inTarget = false;
                }
            } else {
                rigidBody.velocity = new Vector2(direction.x * speed, rigidBody.velocity.y);
                if (direction.x == 0) {
                    inTarget = true;
                } else {
                    inTarget = false;
                }
            }
        }

        // This check runs whether or not active is set, and it needs exact float equality on x.
        if (moveTarget.x == position.x) {
            rigidBody.velocity = Vector2.zero;
        }

        if (Turnable) {
            if (position.x - moveTarget.x > 0 && facingRight) {
                turn();
            } else if (position.x - moveTarget.x < 0 && !facingRight) {
                turn();
            }
        }
        if (animated) {
            characterAnimator.SetFloat("Speed", Mathf.Abs(rigidBody.velocity.x));
        }
    }
    /// <summary>
    /// Sets the target for the character.
    /// </summary>
    /// <param name="target">Target.</param>
    public void setTarget(Vector2 target) {
        moveTarget = target;
    }

    public Vector2 Position() {
        return position;
    }

    public void turn() {
        facingRight = !facingRight;
        Vector2 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;
    }

    // Update is called once per game frame
    void LateUpdate() {

        position = transform.position;
    }

}
