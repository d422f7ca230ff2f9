/*
 * Tests the mini game and tutorial scenes, which are built here from the pitch, the services and
 * the player prefab. MiniGame creates both players, a spawn point, a recovery trigger with
 * MiniGameController, an obstacle, a spikes trigger and a spike, and the test reloads this scene
 * for each outcome. Only the player saved under PlayerController survives and is moved to the
 * spawn point; with nothing saved, that is P02. GameOverLoadsTheMenuOnce checks the shared losing
 * path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : GameTest
{
	static GameObject Player(string name, Player player)
	{
		// P01 starts at x -4 and P02 at x 4. global:: is needed because the method named Player
		// hides the enum inside this class.
		GameObject go = (GameObject)Object.Instantiate(MatchScene.PlayerPrefab(), new Vector3(player == global::Player.P01 ? -4f : 4f, -4f), Quaternion.identity);
		go.name = name;
		go.GetComponent<PlayerController>().player = player;
		return go;
	}

	static void MiniGame()
	{
		MatchScene.Pitch();
		MatchScene.Services();
		Player("Player P01", global::Player.P01);
		Player("Player P02", global::Player.P02);
		MatchScene.At("MiniGameSpawnPoint", -2f, -4f);
		BoxCollider2D goal = MatchScene.Solid("Recovery", 8f, -3f, 2f, 2f, 0);
		goal.isTrigger = true;
		MiniGameController game = goal.gameObject.AddComponent<MiniGameController>();
		game.label = goal.gameObject.AddComponent<GUIText>();
		game.ball = MatchScene.Ball().gameObject;
		MatchScene.Solid("Obstacle", -6f, -3f, 1f, 1f, 0).isTrigger = true;
		GameObject.Find("Obstacle").AddComponent<ObstacleTrigger>();
		MatchScene.Solid("SpikesTrigger", 0f, 2f, 2f, 1f, 0).isTrigger = true;
		GameObject.Find("SpikesTrigger").AddComponent<SpikesController>();
		BoxCollider2D spike = MatchScene.Solid("Spike", 3f, -3f, 1f, 1f, 0);
		spike.isTrigger = true;
		spike.tag = "Spike";
		spike.gameObject.AddComponent<Animator>();
		spike.gameObject.AddComponent<SpikeDamage>().prefab = MatchScene.Particles("Blood").gameObject;
	}

	static GUIText Label { get { return Object.FindObjectOfType<MiniGameController>().label; } }

	void Load()
	{
		Host.Load("MiniGame");
		Host.Step();
	}

	void GameOverLoadsTheMenuOnce()
	{
		// The loss text must be showing. A second GameOver call must not restart the delay, so the
		// menu still loads between 2.9 and 3.1.
		Assert.StartsWith("You lost your only one ball", Label.text);
		Assert.True(Label.enabled);
		MiniGameController.Instance.GameOver();
		Host.Run(2.9f);
		Assert.Equal("MiniGame", Host.LoadedLevel);
		Host.Run(0.2f);
		Assert.Equal("00_MainMenu", Host.LoadedLevel);
	}

	[Fact]
	public void TheSavedPlayerRecoversTheBallOrLosesIt()
	{
		Host.AddScene("MiniGame", MiniGame);
		Load();
		Assert.Null(GameObject.Find("Player P01"));
		// With nothing saved, P02 is kept and moved to the spawn point at (-2, -4).
		Assert.Equal(new Vector3(-2f, -4f), GameObject.Find("Player P02").transform.position);
		Assert.False(Label.enabled);

		// A ball on the recovery trigger at (8, -3) shows the win text two steps later. About 2
		// after that, 01_FootballGame loads.
		PlaceBall(8f, -3f);
		Host.Step();
		Host.Step();
		Assert.StartsWith("You recovered the ball!", Label.text);
		Host.Run(1.9f);
		Assert.Equal("MiniGame", Host.LoadedLevel);
		Host.Run(0.2f);
		Assert.Equal("01_FootballGame", Host.LoadedLevel);

		PlayerPrefs.SetInt("PlayerController", (int)global::Player.P01);
		Load();
		Assert.Null(GameObject.Find("Player P02"));
		// Moving the kept P01 onto the obstacle at (-6, -3) loses the game.
		GameObject.Find("Player P01").transform.position = new Vector3(-6f, -3.5f);
		Host.Step();
		GameOverLoadsTheMenuOnce();

		Load();
		Assert.False(GameObject.Find("Spike").GetComponent<Animator>().enabled);
		// A ball in the spikes trigger enables the spike's Animator without showing the label. The
		// ball then touching the spike spawns a Blood clone and loses.
		PlaceBall(0f, 2f);
		Host.Step();
		Assert.True(GameObject.Find("Spike").GetComponent<Animator>().enabled);
		Assert.False(Label.enabled);
		PlaceBall(3f, -3f);
		Host.Step();
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		GameOverLoadsTheMenuOnce();

		Load();
		// A ball held far below the pitch at y -11 also loses.
		PlaceBall(0f, -11f);
		Ball.rigidbody2D.isKinematic = true;
		Host.Step();
		GameOverLoadsTheMenuOnce();
	}

	[Fact]
	public void TheTutorialDrivesItsPlayerAndShowsEachPress()
	{
		Host.AddScene("Tutorial", () =>
		{
			MatchScene.Pitch();
			MatchScene.Services();
			Player("Player P01", global::Player.P01).GetComponent<PlayerController>().isAutoControlled = true;
			MatchScene.Ball().transform.position = new Vector3(0f, 3f);
			TutorialController tutorial = MatchScene.Add<TutorialController>("Tutorial");
			tutorial.directionTransform = MatchScene.Add<Image>("Marker").GetComponent<RectTransform>();
			tutorial.fireButtonBorder = MatchScene.Add<Image>("FireBorder");
			tutorial.jumpButtonBorder = MatchScene.Add<Image>("JumpBorder");
		});
		Host.Load("Tutorial");
		TutorialController t = Object.FindObjectOfType<TutorialController>();
		Transform player = GameObject.Find("Player P01").transform;
		List<string> shown = new List<string>();
		// minX starts at 0, and maxX and maxY at -10, so that the first frames replace them.
		float minX = 0, maxX = -10, maxY = -10;
		bool fire = false, jump = false;
		float marker = 0;
		while (Time.time < 22f)
		{
			Host.Step();
			// Each change of the marker's x is recorded, and each border is recorded only when it
			// turns on, so a border that stays lit counts once.
			if (t.directionTransform.anchoredPosition.x != marker) shown.Add("marker " + (marker = t.directionTransform.anchoredPosition.x));
			if (t.fireButtonBorder.enabled && !fire) shown.Add("fire");
			if (t.jumpButtonBorder.enabled && !jump) shown.Add("jump");
			fire = t.fireButtonBorder.enabled;
			jump = t.jumpButtonBorder.enabled;
			// P01 must pass x -6 within 3, pass -4 within 5, and rise above -2.5 at some point
			// before 22.
			if (Time.time < 3f) minX = Mathf.Min(minX, player.position.x);
			if (Time.time < 5f) maxX = Mathf.Max(maxX, player.position.x);
			maxY = Mathf.Max(maxY, player.position.y);
		}
		// Only the first 12 events are compared: left, centre, right, centre, three fires, four
		// jumps, then left again.
		Assert.Equal(new[] { "marker -16", "marker 0", "marker 16", "marker 0", "fire", "fire", "fire", "jump", "jump", "jump", "jump", "marker -16" }, shown.GetRange(0, 12));
		Assert.True(minX < -6f && maxX > -4f && maxY > -2.5f);
	}
}
