/*
 * Produces synthetic controller input for a computer-driven player. Each call clears the fire and
 * jump flags, then writes direction, fire and jump back through ref parameters that the caller
 * owns. When the punch reports the ball in range, it aims a shot toward the target goal at most
 * once per cooldown and returns without moving. Otherwise it steers horizontally toward the ball
 * and decides whether to start, hold or release a jump. The private cooldown counter is the only
 * state kept between calls, and it drains by Time.deltaTime, so it expects one call per frame.
 */
using UnityEngine;

public class AIinputController : MonoBehaviour 
{
    public float aISpeedFactor = 0.9f;
    public float minAIJumpHeight = 6.0f;
    public float maxAIJumpHeight = 15.0f;
    /// <summary>
    /// Shot cooldown countdown. It starts at zero, so the first in-range shot fires at once; it
    /// goes negative while idle and is reset to aICoolDownTime after each shot.
    /// </summary>
    private float _aiCoolDownTime;

    [Tooltip("Time between shots")]
    public float aICoolDownTime = 0.5f;
    /// <summary>
    /// Horizontal distance to the ball within which a grounded jump toward a high ball is allowed.
    /// </summary>
    public float distanceToJump = 2.0f;

    public void UpdateInputFromAI(ref Vector2 direction, ref bool fireWasPressed, ref bool fireIsPressed, ref bool jumpIsPressed, ref bool jumpWasPressed, ref bool isFlying, ref Vector2 targetGoalPosition, ref GameObject ball, ref Punch punch, ref bool isGrounded, ref float lookUpLimit, ref LayerMask groundedLayers) {
        // Fire is cleared on every call, so a shot lasts a single frame. jumpWasPressed is not
        // touched here; only the branches below set it.
        fireWasPressed = fireIsPressed = false;
        jumpIsPressed = false;

        //Manage cooldowns
        _aiCoolDownTime -= Time.deltaTime;

        // Gives -1 or +1 for the side the target goal is on. Mathf.Sign returns 1 for zero, so
        // standing exactly at the goal's x counts as rightward.
        float myGoalDirection = Mathf.Sign(targetGoalPosition.x - transform.position.x);
        float ballDistanceX = ball.transform.position.x - transform.position.x;
        float ballDistanceY = ball.transform.position.y - transform.position.y;

        //Firing
        if (punch.BallInRange(1f)) {
            // The return below runs whether or not the cooldown has expired, so while the ball is
            // in range the AI never walks or jumps.
            if (_aiCoolDownTime <= 0) {
                // Setting fireWasPressed false with fireIsPressed true makes the caller see a
                // fresh press edge.
                fireWasPressed = false;
                fireIsPressed = true;

                Vector2 dir = Vector2.zero;
                float distanceToTarget = Mathf.Abs(targetGoalPosition.x - transform.position.x);
                // Divides the distance to the goal by the goal's distance from world x zero. With
                // the goal at x=10, an AI at x=-5 gets 15/10=1.5 and takes the far branch; an AI
                // at x=6 gets 0.4.
                float distance = distanceToTarget / Mathf.Abs(targetGoalPosition.x);
                if (distance > 1) {
                    // Far from the goal, a grounded shot goes almost straight up (x 0.1 toward the
                    // goal, y 1). An airborne shot goes fully toward the goal with a random upward
                    // part capped by lookUpLimit.
                    dir.x = myGoalDirection * 0.1f;
                    if (isGrounded) {
                        dir.y = 1;
                    } 
                    else {
                        dir.y = Random.Range(0.1f, lookUpLimit);
                        dir.x = myGoalDirection ;
                    }
                } else {
                    //Calculate ideal shot
                    dir = (Vector2)(targetGoalPosition - (Vector2)ball.transform.position).normalized;
                    if (dir.y < 0) {
                        dir.x = myGoalDirection * distance;
                        dir.y = Mathf.Lerp(-lookUpLimit * 0.5f, lookUpLimit * 0.5f, distance);
                    }
                  
                }
                // Normalised, so only the angle reaches the caller.
                direction = dir.normalized;
                _aiCoolDownTime = aICoolDownTime;
            }
            return;
        }

        //Move to the ball
        if (Mathf.Abs(ballDistanceX) > 0.1f) {
            float so = Mathf.Sign(ballDistanceX);
            direction.x = so * aISpeedFactor;
        }

        jumpIsPressed = false;
        // A grounded jump happens only when the ball is higher by more than minAIJumpHeight but
        // less than maxAIJumpHeight, and within distanceToJump horizontally.
        if (ballDistanceY < maxAIJumpHeight && ballDistanceY > minAIJumpHeight  && Mathf.Abs(ballDistanceX) < distanceToJump && isGrounded) {
            jumpWasPressed = false;
            jumpIsPressed = true;
        }

        // In the air, a rising ball above the AI keeps jump held with both flags true. A falling
        // ball close overhead gets jump held with the previous flag set to isFlying, so a
        // non-flying AI produces a new press (starting flight in the caller) and a flying one
        // keeps holding. A ball at or below the AI releases jump.
        if (!isGrounded) {
            if (ballDistanceY > 0) {
                if (ball.rigidbody2D.velocity.y > 0) {
                    jumpWasPressed = true;
                    jumpIsPressed = true;
                }
                else if (Mathf.Abs(ballDistanceX) < 1f && ballDistanceY < minAIJumpHeight * 0.5f)
                {
                    jumpIsPressed = true;
                    jumpWasPressed = isFlying;
                }
            } 
            else {
                jumpIsPressed = false;
            }
        } else {
            //jump over obstacles
            if (Mathf.Abs(ballDistanceX) > 1f && Physics2D.Raycast(transform.position, Vector2.right * Mathf.Sign(ballDistanceX), 0.5f, (int)groundedLayers)) {
                jumpWasPressed = false;
                jumpIsPressed = true;
            }
        }
    }
}
