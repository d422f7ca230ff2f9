/*
 * Drives the ball's rigidbody through pause, stop and reset, and ends the mini game once the ball
 * falls below y = -10. StopBall stores velocity and spin before zeroing them, and DoPause(false)
 * restores those stored values, so resuming relies on StopBall having run first. DoReset puts the
 * ball back at its Awake position, shows it, and can give it a random sideways push.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

    public bool startWithRandomDirection = true;
    public bool startKinematic = true;
    public float gravity = 1f;

    public float randomStartForce = 5;

    Vector3 initialPosition;

    // Pause
    Vector2 pauseVelocity;
    float pauseAngular;

    BallShowAndHide ballShowHide;

	void Awake() {
        initialPosition = transform.position;
        rigidbody2D.isKinematic = startKinematic;
        ballShowHide = GetComponent<BallShowAndHide>();
    }

    void Update()
    {
        // While the ball stays below -10, GameOver is called on every frame, not just once.
        if ( transform.position.y < -10 )
        {
            if (MiniGameController.Instance != null)
            {
                MiniGameController.Instance.GameOver();
            }
        }
    }

    public void DoPause( bool pause )
    {
        if (pause)
        {
            StopBall(false);
        }
        else
        {
            rigidbody2D.velocity = pauseVelocity;
            rigidbody2D.angularVelocity = pauseAngular;
            rigidbody2D.isKinematic = false;
        }
    }

    public void StopBall( bool hideBall = true )
    {
        pauseVelocity = rigidbody2D.velocity;
        pauseAngular = rigidbody2D.angularVelocity;

        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.angularVelocity = 0;
        rigidbody2D.isKinematic = true;

        if (hideBall)
        {
            ballShowHide.HideBall();
        }
    }

	public void DoReset () {
        SDebug.Log("DoReset - Showing Ball");

        // The ball is kinematic while it is moved, and becomes dynamic again at the end so physics
        // resumes from the new velocity.
        rigidbody2D.isKinematic = true;

        rigidbody2D.angularVelocity = 0;
        rigidbody2D.velocity = Vector2.zero;

        transform.position = initialPosition;

        ballShowHide.ShowBall();

        // DontRequireReceiver keeps the broadcast from logging an error when no child has
        // DoResetTrail.
        BroadcastMessage("DoResetTrail", SendMessageOptions.DontRequireReceiver );

        if (startWithRandomDirection)
        {
            // Horizontal speed is uniform in -randomStartForce..randomStartForce; with the default
            // 5, a roll of -0.4 gives a velocity of (-2, 0).
            rigidbody2D.velocity = new Vector2(Random.Range(-1f,1f) * randomStartForce, 0);
        }

        rigidbody2D.isKinematic = false;
	}

    internal void RestoreGravity()
    {
        rigidbody2D.gravityScale = gravity;
    }
}
