/*
 * Plays the ball's show and hide animator states by name. Hiding also fires the optional
 * hideParticles system when one is assigned.
 */
using UnityEngine;

public class BallShowAndHide : MonoBehaviour {

    Animator anim;

    public ParticleSystem hideParticles;

	void Awake() {
        anim = GetComponent<Animator>();
    }
	
    public void ShowBall()
    {
        anim.Play("Ball_Show");
    }

    public void HideBall()
    {
        if (hideParticles != null)
        {
            hideParticles.Play();
        }
        anim.Play("Ball_Hide");
    }
}
