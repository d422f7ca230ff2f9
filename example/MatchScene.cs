/*
 * Builds the match scene and its prefabs in code for the host. Register adds the three layers, one
 * sound clip per group and a factory for "01_GameNormalGoals" that calls Build with
 * GameController. Build lays out the camera and walls and adds the input, audio and spawner
 * objects with the player prefab. It then adds the match controller with its start markers, power
 * bars, canvases and goals, and creates the ball last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: what the scene "01_GameNormalGoals" and its prefabs hold, built in code.
/// </summary>
public static class MatchScene
{
	public const int GroundLayer = 8, BallLayer = 9, PlayerLayer = 10;

	public static void Register()
	{
		Host.AddLayer("Ground", GroundLayer);
		Host.AddLayer("Ball", BallLayer);
		Host.AddLayer("Player", PlayerLayer);
		foreach (string group in new[] { "Jump", "Fall", "Kick", "Buzz", "Goal" })
			SoundManager.AddToGroup(group, new AudioClip(group + "01", 0.3f));
		Host.AddScene("01_GameNormalGoals", () => Build<GameController>());
	}

	/// <summary>The pitch, the services, the match controller, both goals and the ball.</summary>
	public static T Build<T>() where T : GameControllerBase
	{
		Pitch();
		Services();
		T game = Add<T>("GameController");
		game.goalsToWin = 3;
		game.p1StartPosition = At("P1Start", -4f, -4f).transform;
		game.p2StartPosition = At("P2Start", 4f, -4f).transform;
		game.p1PowerBar = PowerBar("P1Bar", Color.red);
		game.p2PowerBar = PowerBar("P2Bar", Color.blue);
		game.gameOverCanvas = new GameObject("GameOverCanvas");
		game.gameOverCanvas.AddComponent<PlayAgainButton>();
		InGamePauseButton pause = Add<InGamePauseButton>("PauseButton");
		pause.pauseCanvas = new GameObject("PauseCanvas");
		// P1Goal is the goal Player 2 scores in, so Player 1 defends the left side, where its
		// start marker sits at x = -4.
		game.p1Goal = Goal("P1Goal", -8.6f, Player.P02).gameObject;
		game.p2Goal = Goal("P2Goal", 8.6f, Player.P01).gameObject;
		Ball();
		return game;
	}

	public static void Pitch()
	{
		GameObject camera = At("Main Camera", 0f, 0f);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		// Centres and sizes put the inner edges at ground top y = -4 (where the start markers
		// stand), ceiling bottom y = 5 and walls x = -9 and 9.
		Solid("Ground", 0f, -4.5f, 20f, 1f);
		Solid("Ceiling", 0f, 5.5f, 20f, 1f);
		Solid("LeftWall", -9.5f, 0f, 1f, 20f);
		Solid("RightWall", 9.5f, 0f, 1f, 20f);
	}

	/// <summary>Input, audio and the players spawner, with its player prefab.</summary>
	public static void Services()
	{
		Add<InputController>("InputController");
		Add<AudioController>("AudioController");
		Add<PlayersSpawner>("PlayersSpawner").playerPrefab = PlayerPrefab();
	}

	public static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static GameObject At(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static BoxCollider2D Solid(string name, float x, float y, float width, float height, int layer = GroundLayer)
	{
		GameObject go = At(name, x, y);
		go.layer = layer;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	public static ParticleSystem Particles(string name, Transform parent = null, bool loop = false)
	{
		// Without a parent the system goes on an object made by Host.Prefab and is used as a
		// prefab field; with a parent it is a child at the parent's origin.
		GameObject go = parent == null ? Host.Prefab(name) : At(name, 0f, 0f, parent);
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		ps.loop = loop;
		ps.duration = 0.5f;
		return ps;
	}

	public static CheckGoal Goal(string name, float x, Player scoringPlayer)
	{
		// Layer 0, not GroundLayer, so CharacterController2D.move, which only hits platformMask (1
		// << 8 = 256), never stops a player at a goal; the box spans x ± 0.3 and y -4 to -1,
		// standing on the ground.
		BoxCollider2D box = Solid(name, x, -2.5f, 0.6f, 3f, 0);
		CheckGoal goal = box.gameObject.AddComponent<CheckGoal>();
		goal.scoringPlayer = scoringPlayer;
		goal.particlesPrefab = Particles("GoalParticles").gameObject;
		box.gameObject.AddComponent<SpriteRenderer>();
		box.gameObject.AddComponent<NormalGoal>();
		return goal;
	}

	public static BallController Ball()
	{
		GameObject ball = At("Ball", 0f, 0f);
		ball.tag = "Ball";
		ball.layer = BallLayer;
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<CircleCollider2D>().radius = 0.3f;
		ball.GetComponent<CircleCollider2D>().bounciness = 0.6f;
		ball.AddComponent<Animator>();
		BallController controller = ball.AddComponent<BallController>();
		Particles("KickParticles", ball.transform);
		ball.AddComponent<BallShowAndHide>().hideParticles = Particles("HideParticles", ball.transform);
		At("BallSprite", 0f, 0f, ball.transform).AddComponent<SpriteRenderer>();
		ball.AddComponent<BallDeformation>();
		ball.AddComponent<BallParticlesController>();
		return controller;
	}

	public static PowerBarController PowerBar(string name, Color color)
	{
		GameObject go = new GameObject(name);
		Image image = go.AddComponent<Image>();
		image.sprite = new Sprite("Bar", 32f, 32f);
		image.color = color;
		PowerBarController bar = go.AddComponent<PowerBarController>();
		// Matches goalsToWin 3 from Build; GameControllerBase.PlayerScored hands the conceding
		// side's bar goalsToWin minus the scorer's score, from 2 down to 0.
		bar.maxEnergy = 3;
		bar.particlesPrefab = Particles("BarParticles").gameObject;
		return bar;
	}

	/// <summary>The player prefab: a jetpack, a kick point, a bouncer on its head, 1 x 2 units, feet at its origin.</summary>
	public static GameObject PlayerPrefab()
	{
		GameObject player = Host.Prefab("Player");
		player.tag = "Player";
		player.layer = PlayerLayer;
		// Scale 2 doubles the 0.5 x 1 body below to 1 x 2 units; Punch reads the sign of scale x
		// as the facing, so this prefab faces +x, with the punch point in front at 0.35 and the
		// jetpack behind at -0.3.
		player.transform.localScale = new Vector3(2f, 2f, 2f);
		Animator animator = player.AddComponent<Animator>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.continuousJumpForce = 7f;
		controller.jumpUpFactor = 12f;
		controller.jumpDownFactor = 30f;
		controller.maxJumpTime = 0.3f;
		controller.AIStartDelay = 1f;
		controller.groundedLayers = 1 << GroundLayer;
		controller.dieParticlesPrefab = Particles("DieParticles").gameObject;
		player.AddComponent<CharacterController2D>().platformMask = 1 << GroundLayer;
		// Kinematic, so forces and collisions don't move the body; CharacterController2D.move
		// sweeps it against the ground layer instead.
		player.AddComponent<Rigidbody2D>().isKinematic = true;
		BoxCollider2D body = player.AddComponent<BoxCollider2D>();
		body.size = new Vector2(0.5f, 1f);
		// Offset 0.5 with height 1 spans the box from 0 to 1 locally, so the feet sit at the
		// origin.
		body.offset = new Vector2(0f, 0.5f);
		player.AddComponent<PlayerColor>();
		player.AddComponent<ScreenPosition>();
		At("Sprite", 0f, 0.5f, player.transform).AddComponent<SpriteRenderer>();

		GameObject jetpack = At("Jetpack", -0.3f, 0.5f, player.transform);
		At("Fuel", 0f, 0f, jetpack.transform).AddComponent<SpriteRenderer>();
		FlyingController fly = jetpack.AddComponent<FlyingController>();
		fly.particles = Particles("JetParticles", jetpack.transform, true);
		controller.flyController = fly;
		controller.flyParticlesTransform = fly.particles.transform;

		GameObject punchPoint = At("PunchPoint", 0.35f, 0.5f, player.transform);
		Punch punch = punchPoint.AddComponent<Punch>();
		punch.punchPoint = punchPoint.transform;

		BallBounceFromPlayer bouncer = At("Bouncer", 0f, 0f, player.transform).AddComponent<BallBounceFromPlayer>();
		bouncer.playerAnimator = animator;
		bouncer.detectionPosition = new Vector2(0f, 2.2f);
		bouncer.bounceForce = 8f;
		return player;
	}
}
