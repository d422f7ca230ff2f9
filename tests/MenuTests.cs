/*
 * Covers the main menu and scene navigation: the level carousel and its descriptions, the demo
 * restriction, tournaments across random levels, the loading screen, and the back, quit, load and
 * auto-select helpers. MainMenu builds the menu objects that the tests later look up with
 * FindObjectOfType. Tap presses a key once and waits 1.1, so each carousel slide or scene change
 * finishes before the next assertion.
 */
using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>The main menu: the fade, the tournament, input and the level carousel.</summary>
	public static void MainMenu()
	{
		FadeController fade = MatchScene.Add<FadeController>("Fade");
		fade.fadeImage = MatchScene.At("FadeImage", 0f, 0f, fade.transform).AddComponent<Image>();
		// The fade starts transparent so the scene is visible. The tests later read this image's
		// alpha and colour during transitions.
		fade.fadeImage.color = Color.clear;
		// The carousel has four entries but the tournament has only three levels. The tests show
		// that entry 0 starts the tournament and entry n loads gameLevels[n-1].
		MatchScene.Add<TournamentController>("Tournament").gameLevels = new[] { "01_GameNormalGoals", "01_GameShrinkingGoals", "01_GameBasketGoals" };
		MatchScene.Add<InputController>("InputController");
		DescriptionUpdater updater = MatchScene.Add<DescriptionUpdater>("Description");
		updater.descriptionText = updater.gameObject.AddComponent<TextMeshPro>();
		// One sprite and one description per carousel entry; the tests expect four children named
		// Level 0 to Level 3.
		updater.levelSprites = new Sprite[4];
		updater.descriptions = new string[4];
		for (int i = 0; i < 4; i++)
		{
			updater.levelSprites[i] = new Sprite("Level" + i, 256f, 256f);
			updater.descriptions[i] = "Description " + i;
		}
		LevelSlider slider = MatchScene.Add<StartGameButton>("Levels").gameObject.AddComponent<LevelSlider>();
		slider.updater = updater;
		// This is the spacing between carousel images; the selected image ends at anchored x 0.
		slider.imagesDistance = 400f;
	}

	static Image Fade { get { return FadeController.Instance.fadeImage; } }

	static Transform Level(int i)
	{
		// Children are found by name rather than by index, because the selected level is moved to
		// the last sibling.
		return Object.FindObjectOfType<LevelSlider>().transform.FindChild("Level " + i);
	}

	static void Tap(KeyCode key)
	{
		PressOnce(key);
		Host.Run(1.1f);
	}

	[Fact]
	public void TheCarouselStepsThroughTheLevelsAndStartsTheChosenOne()
	{
		Host.Load("00_MainMenu");
		Host.Step();
		TextMeshPro description = Object.FindObjectOfType<DescriptionUpdater>().descriptionText;
		Transform levels = Object.FindObjectOfType<LevelSlider>().transform;
		Assert.Equal(4, levels.childCount);
		// Entry 0 starts selected: it is the last sibling, so it draws on top, at full scale,
		// while its neighbour sits at half scale.
		Assert.Same(Level(0), levels.GetChild(3));
		Assert.Equal(Vector3.one, Level(0).localScale);
		Assert.Equal(0.5f, Level(1).localScale.x);
		Assert.Equal("Description 0", description.text);

		// Left on the first entry does not wrap, so the description stays 0. Two rights then reach
		// entry 2.
		Tap(KeyCode.LeftArrow);
		Assert.Equal("Description 0", description.text);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.RightArrow);
		Assert.Equal("Description 2", description.text);
		Assert.Equal(0f, ((RectTransform)Level(2)).anchoredPosition.x, 2);
		Assert.Same(Level(2), levels.GetChild(3));
		// Two more rights from entry 2 only reach entry 3, so the carousel stops at both ends. The
		// following left returns to entry 2.
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.RightArrow);
		Assert.Equal("Description 3", description.text);
		Tap(KeyCode.LeftArrow);

		// Confirming grows the chosen image past scale 2 while the others stay at 0.5. The fade
		// then darkens to black (alpha above 0.6, red 0) before the level loads, and fades back
		// in.
		PressOnce(KeyCode.Return);
		Host.Run(0.5f);
		Assert.True(Level(2).localScale.x > 2f);
		Assert.Equal(0.5f, Level(1).localScale.x, 2);
		Host.Run(0.4f);
		Assert.True(Fade.color.a > 0.6f && Fade.color.r == 0f);
		Host.Run(0.2f);
		// Entry 2 loads gameLevels[1], 01_GameShrinkingGoals, as a single level rather than a
		// tournament.
		Assert.Equal("01_GameShrinkingGoals", Host.LoadedLevel);
		Assert.False(TournamentController.Instance.isTournamentMode);
		Host.Run(0.6f);
		Assert.Equal(0f, Fade.color.a);
	}

	[Fact]
	public void InADemoOnlyTheFirstLevelStarts()
	{
		// The release type is static, so finally restores Release and keeps it from leaking into
		// other tests.
		AppParameters.CurrentReleaseType = AppParameters.ReleaseType.Demo;
		try
		{
			Host.Load("00_MainMenu");
			Host.Step();
			// In a demo, Return on entry 0 (the tournament) stays in the menu, while entry 1 loads
			// the first level.
			Tap(KeyCode.Return);
			Assert.Equal("00_MainMenu", Host.LoadedLevel);
			Tap(KeyCode.RightArrow);
			Tap(KeyCode.Return);
			Assert.Equal("01_GameNormalGoals", Host.LoadedLevel);
		}
		finally
		{
			AppParameters.CurrentReleaseType = AppParameters.ReleaseType.Release;
		}
	}

	[Fact]
	public void ATournamentPlaysRandomLevelsUntilAPlayerHoldsTheMajority()
	{
		// The other two levels are registered so that a random tournament pick can load any of the
		// three.
		Host.AddScene("01_GameShrinkingGoals", () => MatchScene.Build<GameController>());
		Host.AddScene("01_GameBasketGoals", () => MatchScene.Build<GameController>());
		Host.Load("00_MainMenu");
		Host.Step();
		Tap(KeyCode.Return);
		TournamentController tournament = TournamentController.Instance;
		Assert.True(tournament.isTournamentMode);
		string first = Host.LoadedLevel;
		Assert.Contains(first, tournament.gameLevels);
		// Picking the first level leaves 2 of the 3.
		Assert.Equal(2, tournament.LevelsLeft());
		Host.Run(0.6f);
		Assert.Equal(0f, Fade.color.a);

		// Three goals against P2 win the level for P1. The next level then loads behind a white
		// fade.
		for (int goal = 0; goal < 3; goal++)
		{
			PlaceBall(7.5f, -2.5f, 12f);
			Host.Run(1.2f);
		}
		Assert.Equal(1, tournament.Victories(Player.P01));
		Assert.NotEqual(first, Host.LoadedLevel);
		Assert.Equal(Color.white, new Color(Fade.color.r, Fade.color.g, Fade.color.b));
		Host.Run(1f);

		for (int goal = 0; goal < 3; goal++)
		{
			PlaceBall(7.5f, -2.5f, 12f);
			Host.Run(1.2f);
		}
		Assert.Equal(2, tournament.Victories(Player.P01));
		// Two wins out of three levels is a majority, so the tournament returns to the main menu
		// with one level unplayed.
		Assert.Equal("00_MainMenu", Host.LoadedLevel);
		Assert.Equal(1, tournament.LevelsLeft());

		// After DoReset, two picks leave the tournament running, the third ends it, and a fourth
		// returns null.
		tournament.DoReset();
		tournament.GetLevel();
		tournament.GetLevel();
		Assert.False(tournament.IsGameOver());
		tournament.GetLevel();
		Assert.True(tournament.IsGameOver());
		Assert.Null(tournament.GetLevel());
	}

	[Fact]
	public void TheLoadingScreenCountsToAHundredThenLoadsItsLevel()
	{
		// The text starts at 00%, shows 50% after 1 and 100% after about 2, then the first level
		// loads.
		Host.AddScene("Loading", () => MatchScene.Add<TextMeshPro>("Loading").gameObject.AddComponent<LoadMainMenuScene>());
		Host.Load("Loading");
		Host.Step();
		TextMeshPro text = Object.FindObjectOfType<TextMeshPro>();
		Assert.Equal("00%", text.text);
		Host.Run(1f);
		Assert.Equal("50%", text.text);
		Host.Run(1.05f);
		Assert.Equal("100%", text.text);
		Host.Run(0.2f);
		Assert.Equal("01_GameNormalGoals", Host.LoadedLevel);
	}

	[Fact]
	public void NavigationGoesBackLoadsQuitsAndSelects()
	{
		Host.AddScene("Credits", () =>
		{
			MatchScene.Add<BackOnEscape>("Back").backScene = "01_GameNormalGoals";
			MatchScene.Add<MainMenuLoadScene>("Buttons");
		});
		Host.AddScene("Options", () => MatchScene.Add<BackToMainMenu>("Back"));
		Host.Load("Credits");
		// Loading Credits brings Time.timeScale back to 1 after it was zeroed here.
		Time.timeScale = 0f;
		Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Object.FindObjectOfType<MainMenuLoadScene>().ExitGame();
		Assert.True(Host.HasQuit);
		Object.FindObjectOfType<MainMenuLoadScene>().LoadScene("Options");
		Host.Step();
		Assert.Equal("Options", Host.LoadedLevel);
		// In Options, Escape goes to the main menu. In Credits, the pad's Action2 goes to the
		// backScene set above.
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.Equal("00_MainMenu", Host.LoadedLevel);

		Host.Load("Credits");
		// A virtual InControl device lets the test press Action2 without hardware.
		UnityInputDevice pad = new UnityInputDevice(new UnityInputDeviceProfile { Name = "Pad" });
		InputManager.AttachDevice(pad);
		pad.SetState(InputControlType.Action2, 1f);
		Host.Step();
		Assert.Equal("01_GameNormalGoals", Host.LoadedLevel);

		// Clicking resets the saved score to 0, sets LastPlayedLevel to -1 and NumberOfPlayers to
		// 2, then loads 01_FootballGame.
		PlayerPrefs.SetInt("Player1Score", 4);
		GameObject menuButton = MatchScene.Add<MenuButton>("Play").gameObject;
		Host.Click(menuButton);
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Score", 4));
		Assert.Equal(-1, PlayerPrefs.GetInt("LastPlayedLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("NumberOfPlayers"));
		Assert.Equal("01_FootballGame", Host.LoadedLevel);

		GameObject button = new GameObject("Button");
		button.SetActive(false);
		// With framesToWait at 2, the first step leaves nothing selected and the second selects
		// the button. Deactivating the button clears the selection.
		button.AddComponent<SelectButtonOnEnable>().framesToWait = 2;
		button.SetActive(true);
		Host.Step();
		Assert.Null(UnityEngine.EventSystems.EventSystemManager.currentSystem.currentSelectedGameObject);
		Host.Step();
		Assert.Same(button, UnityEngine.EventSystems.EventSystemManager.currentSystem.currentSelectedGameObject);
		button.SetActive(false);
		Assert.Null(UnityEngine.EventSystems.EventSystemManager.currentSystem.currentSelectedGameObject);
	}
}
