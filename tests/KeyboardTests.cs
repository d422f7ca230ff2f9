/*
 * Checks the desktop keyboard layout on the normal-goals level. It confirms which controller each
 * player was given, then drives each player's move and look keys. It also checks a jump on L and a
 * kick on K, where the ball's speed and its particle colour show which player kicked. Moves and
 * Looks are shared helpers, and Looks releases its key after it checks the animator.
 */
using UnityEngine;
using Xunit;

public class KeyboardTests : GameTest
{
	static void Moves(Player p, KeyCode key, float direction)
	{
		float x = P(p).transform.position.x;
		Hold(key, 0.4f);
		// Multiplying by direction lets one check cover both sides: the player must travel more
		// than one unit in the expected direction.
		Assert.True((P(p).transform.position.x - x) * direction > 1f);
	}

	static void Looks(Player p, KeyCode key, float headUp)
	{
		Host.Press(key);
		Host.Step();
		Assert.Equal(headUp, P(p).GetComponent<Animator>().GetFloat("headUp"));
		Host.Release(key);
	}

	[Fact]
	public void OnADesktopP1PlaysTheASDWKeysAndP2TheCursorKeys()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Assert.Equal("Keyboard Player ASDW", P(Player.P01).virtualController.Name);
		Assert.Equal("Keyboard Player Cursor", P(Player.P02).virtualController.Name);

		Moves(Player.P01, KeyCode.S, -1f);
		Moves(Player.P01, KeyCode.F, 1f);
		Moves(Player.P02, KeyCode.RightArrow, 1f);
		Moves(Player.P02, KeyCode.LeftArrow, -1f);
		Looks(Player.P01, KeyCode.E, 1f);
		Looks(Player.P01, KeyCode.D, -1f);
		Looks(Player.P02, KeyCode.UpArrow, 1f);
		Looks(Player.P02, KeyCode.DownArrow, -1f);

		// P2 must leave the ground while P1 stays below -3.9, so L jumps only P2.
		Hold(KeyCode.L, 0.3f);
		Assert.True(P(Player.P02).transform.position.y > -2f);
		Assert.True(P(Player.P01).transform.position.y < -3.9f);
		Host.Run(1.5f);

		Transform punch = P(Player.P02).GetComponentInChildren<Punch>().punchPoint;
		PlaceBall(punch.position.x, punch.position.y);
		Hold(KeyCode.K, 0.05f);
		Assert.True(Ball.rigidbody2D.velocity.x < -5f);
		Assert.Equal(Color.blue, Ball.transform.FindChild("KickParticles").GetComponent<ParticleSystem>().startColor);
	}
}
