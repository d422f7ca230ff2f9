using UnityEngine;

/// <summary>
/// The player's kick: pushes the ball when it lies within reach of punchPoint.
/// </summary>
public class Punch : MonoBehaviour {

	public Transform punchPoint;
	public float normalPunchForce = 10f;
	public float superPunchForce = 20f;
	public float reach = 1f;

	GameObject ball;
	bool isInAir;
	PlayerController player;

	void Awake() {
		player = GetComponentInParent<PlayerController>();
	}

	public bool BallInRange(float factor) {
		// The scene's ball is looked up again once the one found before is gone.
		if (ball == null) {
			ball = GameObject.FindGameObjectWithTag("Ball");
		}
		return ball != null && Vector2.Distance(ball.transform.position, punchPoint.position) <= reach * factor;
	}

	public bool DoNormalPunch(Vector2 dir) {
		return Shoot(dir, normalPunchForce, KickMode.NORMAL);
	}

	public bool DoSuperPunch(Vector2 dir) {
		return Shoot(dir, superPunchForce, KickMode.SUPER);
	}

	public void setIsInAir(bool inAir) {
		isInAir = inAir;
	}

	bool Shoot(Vector2 dir, float force, KickMode mode) {
		if (!BallInRange(1f)) {
			return false;
		}

		// A neutral direction shoots the way the player faces: lifted from the ground, straight in the air.
		if (dir == Vector2.zero) {
			dir = new Vector2(Mathf.Sign(player.transform.localScale.x), isInAir ? 0f : 1f);
		}

		ball.rigidbody2D.velocity = dir.normalized * force;
		ball.GetComponent<BallParticlesController>().Kick(punchPoint.position, mode, player.GetComponent<PlayerColor>().color);
		return true;
	}
}
