/*
 * Tests audio, platform detection, overscan and the menu players spawner. The audio test reads
 * SoundManager's record of the music, the volumes and the played clips, then reloads with music
 * and effects turned off in PlayerPrefs. The platform test starts on a console named OUYA Console
 * and then changes the device name, the editor flag and the joysticks to watch GetPlatform change.
 * The spawner test checks that menu players play as AI, can be stopped and restarted, and that one
 * spawner survives a level load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	static Sprite Icon(Platform platform, PlatformManager manager)
	{
		// Returns the Action1 sprite of the platform's entry, so it can be compared by reference
		// with SpriteForPlatform.
		return System.Array.Find(manager.platforms, p => p.platform == platform).Action1;
	}

	[Fact]
	public void AudioPlaysTheLevelsMusicAndEachGroupsEffectsUnlessTurnedOff()
	{
		Host.Load("01_GameNormalGoals");
		Host.Run(1.5f);
		SoundManager.Played.Clear();
		AudioController audio = AudioController.Instance;
		Assert.Equal("01_GameNormalGoals", SoundManager.CurrentMusic);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { SoundManager.Volume, SoundManager.MusicVolume, SoundManager.SFXVolume });

		// Jump, fall, goal and one buzz are played. The second PlayRandomBuzz right after the
		// first plays nothing, and one more after 0.4 does play, making 5.
		Hold(KeyCode.Q, 0.1f);
		Host.Run(1.5f);
		PlaceBall(7.5f, -2.5f, 12f);
		Host.Run(0.3f);
		audio.PlayRandomBuzz();
		audio.PlayRandomBuzz();
		Assert.Equal(new[] { "Jump01", "Fall01", "Goal01", "Buzz01" }, SoundManager.Played.ConvertAll(p => p.Key.name));
		Assert.All(SoundManager.Played, p => Assert.Equal(0.5f, p.Value));
		Host.Run(0.4f);
		audio.PlayRandomBuzz();
		Assert.Equal(5, SoundManager.Played.Count);

		// After reloading with UseMusic and UseSFX at 0, no music plays and a buzz adds nothing.
		// The same AudioController remains the only one.
		PlayerPrefs.SetInt("UseMusic", 0);
		PlayerPrefs.SetInt("UseSFX", 0);
		Host.Load("01_GameNormalGoals");
		Host.Step();
		Assert.Null(SoundManager.CurrentMusic);
		audio.PlayRandomBuzz();
		Assert.Equal(5, SoundManager.Played.Count);
		Assert.Same(audio, Assert.Single(Object.FindObjectsOfType<AudioController>()));
	}

	[Fact]
	public void ThePlatformComesFromTheDeviceAndOverscanMovesPositionsOutward()
	{
		Host.SetDevice(DeviceType.Console, "OUYA Console");
		Host.AddScene("Platform", () =>
		{
			MatchScene.Pitch();
			PlatformManager manager = MatchScene.Add<PlatformManager>("Platform");
			// The fake Keyboard platform only shows in the editor: on the device the OUYA sprite
			// is returned, and after SetEditor(true) the Keyboard sprite is.
			manager.doFakePlatform = true;
			manager.fakePlatform = Platform.Keyboard;
			manager.platforms = new[] { Platform.OUYA, Platform.Keyboard }.Select(p => new PlatformSprite { platform = p, Action1 = new Sprite(p + "A", 8f, 8f) }).ToArray();
			LogoForPlatform logo = MatchScene.Add<LogoForPlatform>("Logo");
			logo.microConsoleLogo = new GameObject("Micro");
			logo.desktopLogo = new GameObject("Desktop");
			MatchScene.Add<OverscanManager>("Overscan");
			MatchScene.Add<ScreenPosition>("Marker").screenPos = new Vector2(1f, 0.5f);
		});
		PlayerPrefs.SetFloat("OverscanX", 0.1f);
		Host.Load("Platform");
		Host.Step();
		PlatformManager platform = PlatformManager.Instance;
		Assert.Equal(Platform.OUYA, platform.GetPlatform());
		LogoForPlatform logo = Object.FindObjectOfType<LogoForPlatform>();
		Assert.True(logo.microConsoleLogo.activeSelf);
		Assert.False(logo.desktopLogo.activeSelf);
		Assert.Same(Icon(Platform.OUYA, platform), platform.SpriteForPlatform(ControlType.Action1));
		// No entry defines Action4, so the result is null.
		Assert.Null(platform.SpriteForPlatform(ControlType.Action4));
		Host.SetEditor(true);
		Assert.Same(Icon(Platform.Keyboard, platform), platform.SpriteForPlatform(ControlType.Action1));

		OverscanManager overscan = OverscanManager.Instance;
		Assert.True(overscan.UseOverscan);
		// With OverscanX at 0.1, viewport x 1 becomes 1.05 while y 0.5 stays. The marker at (1,
		// 0.5) is placed at the converted point.
		Assert.Equal(new Vector2(1.05f, 0.5f), overscan.Convert(new Vector2(1f, 0.5f)));
		ScreenPosition marker = Object.FindObjectOfType<ScreenPosition>();
		marker.UpdateScreenPosition();
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1.05f, 0.5f)).x, marker.transform.position.x, 3);
		// Adding 0.5 leaves x at 0.1, while y becomes -0.05.
		overscan.AdjustOverscan(new Vector2(0.5f, -0.05f));
		Assert.Equal(new Vector2(0.1f, -0.05f), new Vector2(overscan.overscanX, overscan.overscanY));
		// ResetValue brings Convert back to identity but keeps the -0.05 already saved for
		// OverscanY.
		overscan.SaveValue();
		overscan.ResetValue();
		Assert.Equal(Vector2.one, overscan.Convert(Vector2.one));
		Assert.Equal(-0.05f, PlayerPrefs.GetFloat("OverscanY"));

		// AFTB maps to FireTV, which IsMicroconsole reports false for. gamestick maps to GameStick
		// even on a desktop. A plain desktop is Keyboard until a joystick appears, and then
		// Desktop.
		Host.SetDevice(DeviceType.Console, "AFTB");
		Assert.Equal(Platform.FireTV, platform.GetPlatform());
		Assert.False(PlatformManager.IsMicroconsole());
		Host.SetDevice(DeviceType.Desktop, "gamestick");
		Assert.Equal(Platform.GameStick, platform.GetPlatform());
		Host.SetDevice(DeviceType.Desktop);
		Assert.Equal(Platform.Keyboard, platform.GetPlatform());
		Host.SetJoysticks("Pad");
		Assert.Equal(Platform.Desktop, platform.GetPlatform());
	}

	[Fact]
	public void TheMenusSpawnerSpawnsTwoPlayersThatPlayByThemselves()
	{
		Host.AddScene("Menu players", () =>
		{
			MatchScene.Pitch();
			MatchScene.Services();
			MatchScene.Ball();
		});
		Host.Load("Menu players");
		PlayersSpawner spawner = Object.FindObjectOfType<PlayersSpawner>();
		spawner.SpawnPlayers();
		Host.Step();
		Assert.Same(spawner, PlayersSpawner.Instance);
		GameObject p1 = GameObject.Find("Player P01"), p2 = GameObject.Find("Player P02");
		// P1 is red and P2 blue, and P2 sits at the world point of player2Position. Both players
		// start as AI.
		Assert.Equal(Color.red, p1.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(Color.blue, p2.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(Camera.main.ViewportToWorldPoint(spawner.player2Position).x, p2.transform.position.x, 3);
		Assert.True(p1.GetComponent<PlayerController>().isAI && p2.GetComponent<PlayerController>().isAI);

		Host.Run(1.5f);
		// Disabled players stop, so P1's x stays the same to two decimals. Re-enabling makes it
		// move again.
		spawner.EnablePlayers(false);
		Host.Run(0.5f);
		float x = p1.transform.position.x;
		Host.Run(1f);
		Assert.Equal(x, p1.transform.position.x, 2);
		spawner.EnablePlayers(true);
		Host.Run(1f);
		Assert.NotEqual(x, p1.transform.position.x, 1);

		Host.Load("01_GameNormalGoals");
		Host.Step();
		// Loading another level keeps the single spawner instance.
		Assert.Same(spawner, Assert.Single(Object.FindObjectsOfType<PlayersSpawner>()));
	}
}
