/*
 * Deletes its own game object as soon as the attached particle system stops being alive.
 */
using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour {
	void Update () {
		if (!particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
