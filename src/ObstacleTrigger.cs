/*
 * Ends the mini game whenever an object tagged Player enters this trigger.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
    {
        if ( other.CompareTag("Player"))
        {
            MiniGameController.Instance.GameOver();
        }
    }
}
