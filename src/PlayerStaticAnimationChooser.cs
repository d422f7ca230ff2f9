/*
 * Holds inspector-set animation and effect options for a player object, and caches its Animator on
 * Start.
 */
using UnityEngine;

public class PlayerStaticAnimationChooser : MonoBehaviour {
	
	[Range(0, 10)]
	public int animationIndex = 0;
	public bool fireHead = false;
	public bool fireFoot = false;
	public bool takeScreenshot = false;
	public ParticleSystem jetpackParticles;
	public bool jetPack = false;
	private Animator anim;
	/// <summary>
	/// Starts at -1, outside animationIndex's 0 to 10 range.
	/// </summary>
	private int lastAnimationIndex = -1;

	void Start () {
		anim = GetComponent<Animator>();
	}
}
