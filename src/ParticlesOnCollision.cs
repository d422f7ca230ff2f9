/*
 * Spawns a new unrotated particlesPrefab instance at the first contact point of each collision.
 */
using UnityEngine;

public class ParticlesOnCollision : MonoBehaviour {

    public GameObject particlesPrefab;

	void OnCollisionEnter2D( Collision2D coll)
    {
        CreateParticles(coll.contacts[0].point);
    }

    void CreateParticles( Vector2 pos )
    {
        Instantiate(particlesPrefab, pos, Quaternion.identity);
    }
}
