/*
 * Knocks the ball away when it touches a small circle offset from the player, as a passive bounce
 * separate from deliberate punches. Evaluate checks that circle on the Ball layer and sets the
 * ball's velocity from bounceDirection. The direction is mirrored for the player's facing and
 * turned downward when the ball is below the circle. It then notifies the game controller,
 * triggers a head or foot animation and plays a sound. DelayEvaluation, also called from outside,
 * pushes the next allowed bounce time forward, and doDetection can suspend bouncing until the ball
 * moves away.
 */
using UnityEngine;

public class BallBounceFromPlayer : MonoBehaviour 
{
    public Animator playerAnimator;
    public Vector2 detectionPosition = new Vector2(0, 1.5f);
    private Transform punchPoint;
    public float detectionRadius = 0.1f;
    public Vector2 bounceDirection = new Vector2(0.5f, 0.5f);

    public float bounceForce = 100;

    /// <summary>
    /// One-slot buffer, so the overlap query never allocates; only the first collider found is
    /// examined.
    /// </summary>
    private Collider2D[] overlapResult = new Collider2D[1];
    private Vector3 absoluteDetectionPosition = Vector3.zero;
    private Vector3 force = Vector3.zero;
    private float nextHitTime;
    public float bounceDelay = 0.2f;
    public bool doDetection = true;
    private PlayerController playerController;

    void Awake() 
    {
        playerController = GetComponentInParent<PlayerController>();
        // Needs a PlayerController among the parents with a Punch below it. The punch point found
        // here later picks the head or foot animation.
        punchPoint = playerController.GetComponentInChildren<Punch>().punchPoint;
    }

	public void DelayEvaluation() 
    {
        nextHitTime = Time.time + bounceDelay;
	}

    public void Evaluate(GameObject ball, bool isAI = false) 
    {
        // With detection off, it turns back on only once the ball is more than 2 units from this
        // object, which prevents repeat bounces while the ball is still touching.
        if (!doDetection) 
        {
            if (Vector3.Distance(ball.transform.position, transform.position) > 2) 
            {
                doDetection = true;
            }
            else 
            {
                return;
            }
        }

        absoluteDetectionPosition.x = transform.position.x + detectionPosition.x;
        absoluteDetectionPosition.y = transform.position.y + detectionPosition.y;

        int r = Physics2D.OverlapCircleNonAlloc((Vector2)absoluteDetectionPosition, detectionRadius, overlapResult, 1 << LayerMask.NameToLayer("Ball") );
        // A bounce needs three things: something on the Ball layer overlapped, the delay has
        // passed, and the hit object is the ball passed in.
        if (r > 0 && Time.time > nextHitTime && overlapResult[0].gameObject == ball) 
        {
            DelayEvaluation();
            force = bounceDirection;

            // A negative x scale on the parent means the player faces left, so a rightward force
            // is mirrored. Bounce direction (0.5, 0.5) facing left becomes (-0.5, 0.5), and times
            // 100 gives velocity (-50, 50).
            if (transform.parent.localScale.x < 0f && force.x > 0) 
            {
                force.x *= -1;
            }

            // A ball below the detection point is pushed downward instead.
            if (ball.transform.position.y < absoluteDetectionPosition.y) 
            {
                force.y = -bounceDirection.y;
            }

            ball.rigidbody2D.velocity = force * bounceForce;

            if (GameController.Instance != null) {
                GameController.Instance.TouchedBall(playerController.player);
            }

            //Play normal animation
            if (ball.transform.position.y > punchPoint.position.y) {
                playerAnimator.SetTrigger("fireHead");
            }
            else {
                playerAnimator.SetTrigger("fireFoot");
            }

            AudioController.Instance.PlayRandomFire();
        }
    }
}
