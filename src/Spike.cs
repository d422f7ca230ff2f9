/*
 * Restarts the "spikes" animator state on this object when MoveSpikes is called.
 */
using UnityEngine;

public class Spike : MonoBehaviour {

    public void MoveSpikes()
    {
        GetComponent<Animator>().Play("spikes");
    }
}
