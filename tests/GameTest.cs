using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh host for each test, with the match scene registered as the example registers it.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Host.AddScene("00_MainMenu", MenuTests.MainMenu);
		MatchScene.Register();
	}

	protected static PlayerController P(Player p)
	{
		return Object.FindObjectsOfType<PlayerController>().First(c => c.player == p);
	}

	protected static GameObject Ball { get { return GameObject.FindGameObjectWithTag("Ball"); } }

	/// <summary>Presses a key for one frame.</summary>
	protected static void PressOnce(KeyCode key)
	{
		Host.Press(key);
		Host.Step();
		Host.Release(key);
	}

	protected static void Hold(KeyCode key, float seconds)
	{
		Host.Press(key);
		Host.Run(seconds);
		Host.Release(key);
	}

	/// <summary>Puts the ball at a place, still and in play.</summary>
	protected static void PlaceBall(float x, float y, float vx = 0f, float vy = 0f)
	{
		Ball.transform.position = new Vector3(x, y, 0f);
		Ball.rigidbody2D.isKinematic = false;
		Ball.rigidbody2D.velocity = new Vector2(vx, vy);
	}
}
