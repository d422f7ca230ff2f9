/*
 * Tests player moves on the normal-goals level: jump height, jetpack hover and fuel, kicks, head
 * bounces and the ball's squash. Peak steps 1/60 at a time and returns P01's highest y, so a
 * tapped jump and a held jump can be compared.
 */
using UnityEngine;
using Xunit;

public class PlayerMovesTests : GameTest
{
	static float Peak(float seconds)
	{
		float peak = float.MinValue;
		for (float t = 0; t < seconds; t += 1f / 60f)
		{
			Host.Step();
			peak = Mathf.Max(peak, P(Player.P01).transform.position.y);
		}
		return peak;
	}

	[Fact]
	public void AHeldJumpRisesHigherAndASecondPressHoversOnFuelUntilItRunsOut()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Transform fuel = P(Player.P01).transform.FindChild("Jetpack/Fuel");

		PressOnce(KeyCode.Q);
		float tap = Peak(1.5f);
		Host.Press(KeyCode.Q);
		float held = Peak(1.5f);
		Host.Release(KeyCode.Q);
		// A held jump must peak more than one unit higher than a tap.
		Assert.True(held > tap + 1f);
		Host.Run(1f);

		// Jump, release, then press again in the air. The second press hovers at the same y, to
		// two decimals, while fuel falls into 0.3 to 0.6. Once fuel is below 0.1, the player sinks
		// more than 0.1.
		Host.Press(KeyCode.Q);
		Host.Run(0.3f);
		Host.Release(KeyCode.Q);
		Host.Run(0.2f);
		Host.Press(KeyCode.Q);
		Host.Run(0.1f);
		float y = P(Player.P01).transform.position.y;
		Host.Run(0.5f);
		Assert.Equal(y, P(Player.P01).transform.position.y, 2);
		Assert.InRange(fuel.localScale.y, 0.3f, 0.6f);
		Host.Run(0.6f);
		Assert.True(P(Player.P01).transform.position.y < y - 0.1f);
		Assert.True(fuel.localScale.y < 0.1f);
		Host.Release(KeyCode.Q);
		// After release and landing, fuel refills into 0.2 to 0.5 within 2.
		Host.Run(2f);
		Assert.InRange(fuel.localScale.y, 0.2f, 0.5f);
	}

	[Fact]
	public void TheFireButtonKicksTheBallInReachInThePlayersColour()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Transform punch = P(Player.P01).GetComponentInChildren<Punch>().punchPoint;

		// A ball 2 units beyond the punch point is out of reach, so A leaves it still.
		PlaceBall(punch.position.x + 2f, punch.position.y);
		Hold(KeyCode.A, 0.1f);
		Assert.Equal(0f, Ball.rigidbody2D.velocity.x, 1);

		PlaceBall(punch.position.x, punch.position.y);
		PressOnce(KeyCode.A);
		// In reach, the ball flies with both velocity components over 5, with red particles for
		// P01, the fireFoot trigger and the Kick01 sound.
		Assert.True(Ball.rigidbody2D.velocity.x > 5f && Ball.rigidbody2D.velocity.y > 5f);
		ParticleSystem kickParticles = Ball.transform.FindChild("KickParticles").GetComponent<ParticleSystem>();
		Assert.Equal(Color.red, kickParticles.startColor);
		Assert.True(kickParticles.isPlaying);
		Assert.Contains("fireFoot", P(Player.P01).GetComponent<Animator>().triggers);
		Assert.Contains(SoundManager.Played, p => p.Key.name == "Kick01");
	}

	[Fact]
	public void AStandingPlayerBouncesABallThatDropsOnIt()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Vector3 head = P(Player.P02).transform.position;
		PlaceBall(head.x, head.y + 3f);
		Vector2 bounce = Vector2.zero;
		// Steps until the ball moves upward, capped at 40 steps. The bounce off P02's head is then
		// exactly (-4, 4) with the fireHead trigger.
		for (int i = 0; i < 40 && bounce.y <= 0f; i++)
		{
			Host.Step();
			bounce = Ball.rigidbody2D.velocity;
		}
		Assert.Equal(new Vector2(-4f, 4f), bounce);
		Assert.Contains("fireHead", P(Player.P02).GetComponent<Animator>().triggers);
	}

	[Fact]
	public void TheBallSquashesWithSpeed()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		Transform sprite = Ball.transform.FindChild("BallSprite");
		// With 18, the sprite's x scale drops below 0.8 while y stays 1. Resting at y -3.6 brings
		// x back to 1, and with 25 the y scale reaches 0.5 after 0.85.
		PlaceBall(0f, -3f, 0f, 18f);
		Host.Run(0.3f);
		Assert.True(sprite.localScale.x < 0.8f);
		Assert.Equal(1f, sprite.localScale.y);
		PlaceBall(0f, -3.6f);
		Host.Run(1f);
		Assert.Equal(1f, sprite.localScale.x);
		PlaceBall(0f, -3f, 0f, 25f);
		Host.Run(0.85f);
		Assert.Equal(0.5f, sprite.localScale.y, 2);
	}
}
