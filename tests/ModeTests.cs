/*
 * Tests the shrinking-goal and basket-goal variants on hand-built scenes. ShrinkingGoals swaps
 * each goal's NormalGoal for a GoalHeight that needs 2 hits and adds one rotating obstacle.
 * BasketGoals switches off the ball's gravity and adds a capture trigger and a slow-down trigger.
 * Trigger is the shared 2 by 1 trigger box.
 */
using UnityEngine;
using Xunit;

public class ModeTests : GameTest
{
	static BoxCollider2D Trigger(string name, float x, float y)
	{
		BoxCollider2D box = MatchScene.Solid(name, x, y, 2f, 1f, 0);
		box.isTrigger = true;
		return box;
	}

	static void ShrinkingGoals()
	{
		GameControllerShrinkGoals game = MatchScene.Build<GameControllerShrinkGoals>();
		foreach (GameObject goal in new[] { game.p1Goal, game.p2Goal })
		{
			Object.Destroy(goal.GetComponent<NormalGoal>());
			goal.AddComponent<GoalHeight>().hitsForWinning = 2;
		}
		BoxCollider2D obstacle = MatchScene.Solid("Obstacle", 0f, 2f, 2f, 0.2f, 0);
		obstacle.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		game.obstacles = new[] { obstacle.gameObject.AddComponent<RotateObstacle>() };
	}

	static void BasketGoals()
	{
		MatchScene.Build<GameController>();
		GameObject.FindGameObjectWithTag("Ball").GetComponent<Rigidbody2D>().gravityScale = 0f;
		Trigger("Capture", 0f, 3f).gameObject.AddComponent<BallCapture>();
		Trigger("SlowDown", -5f, 3f).gameObject.AddComponent<BallSlowDown>();
	}

	[Fact]
	public void EachHitShrinksAGoalUntilAWornGoalEndsTheMatch()
	{
		Host.AddScene("01_GameShrinkingGoals", ShrinkingGoals);
		Host.Load("01_GameShrinkingGoals");
		Host.Run(1.5f);
		GameControllerShrinkGoals game = (GameControllerShrinkGoals)GameController.Instance;
		Transform p2Goal = game.p2Goal.transform;
		// The goal height starts at 2 and each hit takes 1 off (2 → 1 → 0). Reaching 0 ends the
		// match.
		Assert.Equal(2f, p2Goal.localScale.y, 3);
		float angle = game.obstacles[0].transform.eulerAngles.z;

		PlaceBall(7.5f, -2.5f, 12f);
		Host.Run(0.7f);
		Assert.Equal(1f, p2Goal.localScale.y, 3);
		Assert.Equal(2f, game.p1Goal.transform.localScale.y, 3);
		// A goal also turns the obstacle, and the other goal keeps its full height.
		Assert.NotEqual(angle, game.obstacles[0].transform.eulerAngles.z);
		Host.Run(0.5f);
		Assert.False(game.gameOverCanvas.activeSelf);

		PlaceBall(7.5f, -2.5f, 12f);
		Host.Run(0.7f);
		Assert.Equal(0f, p2Goal.localScale.y, 3);
		Assert.True(game.gameOverCanvas.activeSelf);
		Assert.Contains("Die", P(Player.P02).GetComponent<Animator>().triggers);

		// PlayAgain restores the full height and hides the game-over canvas.
		game.PlayAgain();
		Assert.Equal(2f, p2Goal.localScale.y, 3);
		Assert.False(game.gameOverCanvas.activeSelf);
	}

	[Fact]
	public void TheBasketBallFloatsUntilCapturedAndSlowsInASlowDownZone()
	{
		Host.AddScene("01_GameBasketGoals", BasketGoals);
		Host.Load("01_GameBasketGoals");
		Host.Run(1.5f);
		// Without gravity, the ball stays at y 0 after kickoff.
		Assert.Equal(0f, Ball.transform.position.y, 3);

		// Entering Capture at (0, 3) sets gravity to 1. A second entry, from (0, 0) with gravity
		// zeroed again, leaves it at 0.
		PlaceBall(0f, 3f);
		Host.Step();
		Assert.Equal(1f, Ball.rigidbody2D.gravityScale);
		Ball.rigidbody2D.gravityScale = 0f;
		PlaceBall(0f, 0f);
		Host.Step();
		PlaceBall(0f, 3f);
		Host.Step();
		Assert.Equal(0f, Ball.rigidbody2D.gravityScale);

		// Thrown into SlowDown at (-6.2, 3), the ball's x velocity is 2 after 0.1.
		PlaceBall(-6.2f, 3f, 20f);
		Host.Run(0.1f);
		Assert.Equal(2f, Ball.rigidbody2D.velocity.x, 3);

		// Scoring still works as in the normal mode, dropping P2's bar to 64.
		PlaceBall(7.5f, -2.5f, 12f);
		Host.Run(0.6f);
		Assert.Equal(64f, ((RectTransform)GameController.Instance.p2PowerBar.transform).sizeDelta.x);
	}
}
