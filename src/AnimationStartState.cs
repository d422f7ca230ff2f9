/*
 * Once at start, sets the attached Animator's isFlying flag and plays the configured state by
 * name.
 */
using UnityEngine;

public class AnimationStartState : MonoBehaviour 
{
    public string animationState = "Player_idle";

	void Start () 
    {
        GetComponent<Animator>().SetBool("isFlying", true);
        GetComponent<Animator>().Play(animationState);
	}
	
	
	void Update () 
    {
	    
	}
}
