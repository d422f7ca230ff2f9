/*
 * Plays matches on the normal-goals level and checks how the game controller reacts. A goal
 * shrinks the conceding player's power bar, and the third goal shows the game-over canvas and
 * fires Die only for the loser. Escape or the pause button freezes time, the AI chases, jumps for
 * and kicks the ball, and a lost ball costs the last toucher. ScoreIntoP2Goal is the shared way to
 * score against P2.
 */
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	static float BarWidth(GameObject goal)
	{
		// The tests compare this width with 96 at a full bar, 64 after one goal against, and 0
		// when the match ends.
		return ((RectTransform)goal.transform).sizeDelta.x;
	}

	static GameController Game { get { return (GameController)GameController.Instance; } }

	void ScoreIntoP2Goal()
	{
		// The ball starts at (7.5, -2.5), and the 0.6 run gives the goal time to register before
		// the caller checks the bar.
		PlaceBall(7.5f, -2.5f, 12f);
		Host.Run(0.6f);
	}

	[Fact]
	public void AMatchRunsToItsEndAndStartsAgain()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		GameObject p2Bar = Game.p2PowerBar.gameObject;
		Assert.Equal(96f, BarWidth(p2Bar));

		ScoreIntoP2Goal();
		Assert.Equal(64f, BarWidth(p2Bar));
		// Right after a goal the ball is kinematic. 0.5 later it is back near the centre (|x| < 1)
		// and simulated again.
		Assert.True(Ball.rigidbody2D.isKinematic);
		Host.Run(0.5f);
		Assert.True(Mathf.Abs(Ball.transform.position.x) < 1f && !Ball.rigidbody2D.isKinematic);

		ScoreIntoP2Goal();
		// The extra run lets the post-goal reset finish, so the third goal starts from the same
		// state as the earlier ones.
		Host.Run(0.6f);
		Assert.False(Game.gameOverCanvas.activeSelf);
		ScoreIntoP2Goal();
		Assert.Equal(0f, BarWidth(p2Bar));
		Assert.True(Game.gameOverCanvas.activeSelf);
		Assert.Contains("Die", P(Player.P02).GetComponent<Animator>().triggers);
		Assert.DoesNotContain("Die", P(Player.P01).GetComponent<Animator>().triggers);
		Host.Run(1.5f);
		// After game over the ball is left at rest.
		Assert.Equal(Vector2.zero, Ball.rigidbody2D.velocity);

		Game.gameOverCanvas.GetComponent<PlayAgainButton>().PlayAgain();
		Assert.False(Game.gameOverCanvas.activeSelf);
		Host.Run(1.5f);
		Assert.Equal(96f, BarWidth(p2Bar));
		ScoreIntoP2Goal();
		Assert.Equal(64f, BarWidth(p2Bar));

		// Die followed by DoReset must leave exactly one Die trigger on P2. Assert.Single checks
		// the count, not just presence.
		Hold(KeyCode.L, 0.2f);
		P(Player.P02).Die();
		P(Player.P02).DoReset();
		Host.Run(1f);
		Assert.Single(P(Player.P02).GetComponent<Animator>().triggers, t => t == "Die");
	}

	[Fact]
	public void TheAIWaitsRunsToTheBallJumpsForItAndKicksItTowardItsTarget()
	{
		// With a console device and P2 deactivated, P1 is expected to be AI-controlled and to wait
		// at x -4.
		Host.SetDevice(DeviceType.Console);
		Host.Load("01_GameNormalGoals");
		Host.Step();
		P(Player.P02).gameObject.SetActive(false);
		Host.Run(1.9f);
		Assert.True(P(Player.P01).isAI);
		Assert.Equal(-4f, P(Player.P01).transform.position.x);

		PlaceBall(4f, -3.7f);
		// A kinematic ball stays where it was placed, so the AI's approach is measured against a
		// fixed target.
		Ball.rigidbody2D.isKinematic = true;
		Host.Run(0.6f);
		float x = P(Player.P01).transform.position.x;
		Assert.True(x > -3f);

		// The ball is held above the AI's current x at height 3.2, so rising above -3.5 shows that
		// the AI jumped for it.
		PlaceBall(x, 3.2f);
		Ball.rigidbody2D.isKinematic = true;
		Host.Run(0.3f);
		Assert.True(P(Player.P01).transform.position.y > -3.5f);
		Host.Run(2f);

		Transform punch = P(Player.P01).GetComponentInChildren<Punch>().punchPoint;
		PlaceBall(punch.position.x, punch.position.y);
		Host.Step();
		Assert.True(Ball.rigidbody2D.velocity.x > 0f);
	}

	[Fact]
	public void EscapeOrThePauseButtonStopsTheMatchAndAgainResumesIt()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		GameObject canvas = Object.FindObjectOfType<InGamePauseButton>().pauseCanvas;
		Assert.False(canvas.activeSelf);

		// Pausing sets Time.timeScale to 0, so holding F moves nobody. A second Escape restores 1,
		// after which F moves P1 more than one unit.
		PressOnce(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(canvas.activeSelf);
		float x = P(Player.P01).transform.position.x;
		Hold(KeyCode.F, 0.5f);
		Assert.Equal(x, P(Player.P01).transform.position.x);

		PressOnce(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(canvas.activeSelf);
		Hold(KeyCode.F, 0.5f);
		Assert.True(P(Player.P01).transform.position.x > x + 1f);

		Object.FindObjectOfType<InGamePauseButton>().TogglePause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(canvas.activeSelf);
	}

	[Fact]
	public void ALostBallScoresForThePlayerWhoDidNotTouchItLast()
	{
		Host.Load("01_GameNormalGoals");
		// A BallLost trigger with BallLostController is added on top of the loaded level at (0,
		// 3).
		BoxCollider2D lost = MatchScene.Solid("BallLost", 0f, 3f, 2f, 1f, 0);
		lost.isTrigger = true;
		lost.gameObject.AddComponent<BallLostController>();
		Host.Run(1.5f);
		GameObject p1Bar = Game.p1PowerBar.gameObject, p2Bar = Game.p2PowerBar.gameObject;

		PlaceBall(0f, 3f);
		// A ball that nobody touched leaves both bars at 96, and the ball is simulated again
		// afterwards.
		Host.Run(0.6f);
		Assert.Equal(96f, BarWidth(p1Bar));
		Assert.Equal(96f, BarWidth(p2Bar));
		Host.Run(0.5f);
		Assert.False(Ball.rigidbody2D.isKinematic);

		Transform punch = P(Player.P01).GetComponentInChildren<Punch>().punchPoint;
		PlaceBall(punch.position.x, punch.position.y);
		// A kicks from P1's punch point, making P1 the last toucher. Dropping the ball into the
		// trigger therefore shrinks P1's bar, while P2's stays at 96.
		Hold(KeyCode.A, 0.1f);
		PlaceBall(0f, 3f);
		Host.Run(0.6f);
		Assert.Equal(64f, BarWidth(p1Bar));
		Assert.Equal(96f, BarWidth(p2Bar));
	}
}
