/*
 * When startStopped is set, freezes every Spike-tagged animator in Awake, then turns them all back
 * on the first time a Player or Ball enters this trigger. Each step searches by tag, so only
 * spikes active at that moment are affected. spikesFired stops later entries from searching again.
 */
using UnityEngine;

public class SpikesController : MonoBehaviour {

    bool spikesFired;
    public bool startStopped = true;

    void Awake()
    {
        if ( startStopped )
        {
            GameObject[] spikes = GameObject.FindGameObjectsWithTag("Spike");

            foreach ( GameObject spike in spikes )
            {
                spike.GetComponent<Animator>().enabled = false;
            }
        }
    }

	void OnTriggerEnter2D( Collider2D other )
    {
        if ( other.CompareTag("Player") || other.CompareTag("Ball") )
        {
            if ( !spikesFired )
            {
                spikesFired = true;

                GameObject[] spikes = GameObject.FindGameObjectsWithTag("Spike");

                foreach (GameObject spike in spikes)
                {
                    spike.GetComponent<Animator>().enabled = true;
                }
            }
        }
    }
}
