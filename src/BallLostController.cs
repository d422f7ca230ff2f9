/*
 * Reports the ball entering this trigger to GameController.BallLostV2, once for every entry, with
 * no guard against repeats.
 */
using UnityEngine;

public class BallLostController : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball"))
        {
            BallLost();
        }
    }

    void BallLost()
    {
        GameController.Instance.BallLostV2();
    }
}
