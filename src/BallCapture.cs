/*
 * Turns gravity on for the first ball that enters this trigger through
 * BallController.RestoreGravity. The captured flag blocks repeats until the next level load clears
 * it.
 */
using UnityEngine;

public class BallCapture : MonoBehaviour {

    bool captured = false;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball") && !captured)
        {
            ActivateBall(other);
        }
    }

    void ActivateBall(Collider2D other)
    {
        captured = true;
        other.GetComponent<BallController>().RestoreGravity();
    }

    void OnLevelWasLoaded(int level)
    {
        captured = false;
    }
}
