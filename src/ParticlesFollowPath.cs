/*
 * Runs after each frame's updates and rewrites the velocity of every live particle. The stream
 * travels from the emitter to the target's x over the system's start lifetime while its height is
 * pulled toward a curve. The curve is sampled at each particle's age fraction, scaled by
 * maxAmplitude and the particle's remaining lifetime, and offset from the emitter's y. SteerTo
 * turns the gap to that height into a bounded vertical velocity. ExecuteInEditMode makes it run in
 * the editor as well.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ParticlesFollowPath : MonoBehaviour
{       
    public AnimationCurve path;
    ParticleSystem partSystem;
    ParticleSystem.Particle[] particles;
    int t;
    int nPart;
    float particleLifetime;
    float particleMaxLifetime;
    float life;
    public float maxAmplitude = 1.0f;
    public Transform target;
    public float verticalSpeed = 2.0f;
    private float totalDistance; //the total horizontal distance between the emitter and the target
    private float horizontalSpeed;   // the required horizontal speed of each particle
    [Range(0.0001f, 1f)]
    public float dumping = 0.1f;

    void Awake() {
        partSystem = GetComponent<ParticleSystem>();
        // This array is replaced every LateUpdate by one sized to the current particle count.
        particles = new ParticleSystem.Particle[partSystem.maxParticles];
    }
    // Update is called once per frame
    void LateUpdate() {
        t = 0;
        particles = new ParticleSystem.Particle[partSystem.particleCount];
        nPart = partSystem.GetParticles(particles);
        totalDistance = target.position.x - transform.position.x;
        // Every particle gets the same horizontal speed: a target 10 units to the right with
        // startLifetime 2 gives 5 units per second, and a target to the left gives a negative
        // speed.
        horizontalSpeed = totalDistance / partSystem.startLifetime;
        while (t < nPart) {
            ParticleSystem.Particle current = particles[t];
            particleLifetime = current.lifetime;
            particleMaxLifetime = current.startLifetime;
            // Age fraction, 0 at birth and approaching 1 at death.
            life = (particleMaxLifetime - particleLifetime) / particleMaxLifetime; 
            // Multiplying by the remaining lifetime shrinks the curve offset as the particle ages,
            // so the path converges to the emitter's height near the end.
            float posFactor = transform.position.y + path.Evaluate(life) * maxAmplitude * particleLifetime;
            particles[t] = SteerTo(current, posFactor);
            t++;
        }
        partSystem.SetParticles(particles, nPart);
    }
    ParticleSystem.Particle SteerTo(ParticleSystem.Particle part, float targetY) {
        Vector3 steer = part.velocity;
        steer.x = horizontalSpeed;
        // A gap of 0.5 with maxAmplitude 1 becomes 0.5, stays inside the clamp, and becomes 1 with
        // verticalSpeed 2; with dumping 0.1 at 60 fps the resulting y velocity is about 0.0017.
        float diffY = (targetY - part.position.y) /maxAmplitude;
        diffY = Mathf.Clamp(diffY, -1, 1) * verticalSpeed;  //verticalSpeed is the max amount of vertical corrections per second
        // The vertical velocity is replaced rather than added to; x is overwritten as well and z
        // is kept.
        steer.y = diffY * Time.deltaTime * dumping;
        part.velocity = steer;
        return part;
     }
    
}
