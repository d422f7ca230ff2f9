/*
 * Plays a fresh burst from the child ParticleSystem on each kick, tinted with the kicking player's
 * color. NORMAL mode uses normalKickParticles as the emission rate and any other mode uses
 * superKickParticles; Clear removes leftovers from the last kick.
 */
using UnityEngine;

public class BallParticlesController : MonoBehaviour {

    ParticleSystem particles;

    public float normalKickParticles = 100f;
    public float superKickParticles = 500f;

    void Start()
    {
        particles = GetComponentInChildren<ParticleSystem>();
    }

	
    public void Kick( Vector2 kickOrigin, KickMode mode, Color playerColor )
    {
        particles.emissionRate = mode == KickMode.NORMAL ? normalKickParticles : superKickParticles;
        particles.startColor = playerColor;

        particles.Clear();
        particles.Play();
    }
}
