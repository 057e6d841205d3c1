/*
 * Keeps a Brain within MaxDistance of Target on x. When the gap grows larger, it aims
 * FollowingDistance from Target on the follower's own side, and then the base movement runs.
 */
using UnityEngine;

public class folowerBrain : Brain
{

    public GameObject Target;
    public float MaxDistance;
    public float[] distances;
    public float FollowingDistance;
    float distance;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void FixedUpdate()
    {
        // With MaxDistance 3 and FollowingDistance 1, a follower 4 units to the right of Target
        // aims 1 unit to the right of it.
        if ((Position().x - Target.transform.position.x) > MaxDistance)
        {
            setTarget(new Vector2(Target.transform.position.x + FollowingDistance, Target.transform.position.y));
        }
        else if (Target.transform.position.x - Position().x > MaxDistance)
        {
            setTarget(new Vector2(Target.transform.position.x - FollowingDistance, Target.transform.position.y));
        }
        base.FixedUpdate();
    }

    void follow()
    {

    }
}
