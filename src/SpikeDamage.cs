/*
 * On the first entry by a Player or Ball, spawns prefab at that object's position, pauses it with
 * a DoPause message, and ends the mini game. Later entries are ignored for this spike's lifetime.
 */
using UnityEngine;

public class SpikeDamage : MonoBehaviour {

    public GameObject prefab;

    bool alreadyDamaged = false;

    void OnTriggerEnter2D( Collider2D other )
    {
        if (other.CompareTag("Player") || other.CompareTag("Ball"))
        {
            if (!alreadyDamaged)
            {
                alreadyDamaged = true;
                Instantiate(prefab, other.transform.position, Quaternion.identity);
                other.SendMessage("DoPause", true);
                MiniGameController.Instance.GameOver();
            }
        }
    }
}
