/*
 * Multiplies a ball's velocity by slowDownFactor when it enters the trigger; the default 0.1 turns
 * speed 20 into 2.
 */
using UnityEngine;

public class BallSlowDown : MonoBehaviour {

    public float slowDownFactor = 0.1f;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball"))
        {
            other.rigidbody2D.velocity *= slowDownFactor;
        }    
    }

}
