/*
 * Three tests build small scenes, step the host frame by frame and check how effect components
 * change positions, colours, scales, particles and child counts. Sprite creates a named object
 * with a half-transparent SpriteRenderer and then adds the component under test. Scene registers
 * an "Effects" scene that lays out the pitch and then runs the test's builder. It loads that scene
 * and steps one frame, so each test body begins after the first frame of its scene. The third test
 * registers its own scenes, because it switches level and the UseTouch preference between loads.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	static T Sprite<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// Alpha 0.5 lets later checks see whether a component keeps alpha. GlowColors is expected
		// to give (1, 0, 0, 0.5), which is red with this alpha kept. PulseAlpha is expected to
		// stay between 0.5 and 1.
		go.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
		return go.AddComponent<T>();
	}

	static void Scene(System.Action builder)
	{
		Host.AddScene("Effects", () =>
		{
			MatchScene.Pitch();
			builder();
		});
		Host.Load("Effects");
		Host.Step();
	}

	[Fact]
	public void TheBackgroundAnimatesAndBuildsItself()
	{
		Scene(() =>
		{
			GameObject cloud = Host.Prefab("Cloud");
			cloud.AddComponent<SpriteRenderer>();
			RandomCloudController clouds = cloud.AddComponent<RandomCloudController>();
			clouds.sprites = new[] { new Sprite("CloudA", 200f, 100f), new Sprite("CloudB", 300f, 100f) };
			clouds.colorGradient = new Gradient { colors = new[] { Color.white, Color.blue } };
			SpawnCloud sky = MatchScene.Add<SpawnCloud>("Sky");
			sky.prefab = cloud;
			sky.maxClouds = 3;
			// Equal minimum and maximum spawn times make the spawn interval a fixed 0.2 s.
			sky.minSpawntime = sky.maxSpawntime = 0.2f;
			Sprite<GlowColors>("Glow").colors = new[] { Color.red };
			Sprite<GlowingDotMovement>("Dot").mode = GlowingDotMovement.Mode.Horizontal;
			Sprite<PulseAlpha>("Pulse");
			MatchScene.Add<RandomSpeedRotation>("Spinner");
			MatchScene.Add<CubesGenerator>("Cubes").wireCubePrefab = Host.Prefab("Cube");
		});
		// After the first frame the sky already holds its full three clouds, the first starting
		// left of x -8.9 and above y 0.
		Transform cloud0 = GameObject.Find("Sky").transform.GetChild(0);
		Assert.Equal(3, GameObject.Find("Sky").transform.childCount);
		Vector3 start = cloud0.position;
		Assert.True(start.x < -8.9f && start.y > 0f);
		// Half a second must carry the first cloud more than 2 units to the right.
		Host.Run(0.5f);
		Assert.True(cloud0.position.x > start.x + 2f);
		// Steps until the cloud's x stops growing, which means it has wrapped back to the left.
		// Ten seconds of game time caps the loop. It must then restart left of -8.9 at a different
		// height.
		for (float last = start.x; cloud0.position.x >= last && Time.time < 10f; Host.Step()) last = cloud0.position.x;
		Assert.True(cloud0.position.x < -8.9f && cloud0.position.y != start.y);

		Assert.Equal(new Color(1f, 0f, 0f, 0.5f), GameObject.Find("Glow").GetComponent<SpriteRenderer>().color);
		Transform dot = GameObject.Find("Dot").transform;
		// Placing the dot at x 17.7 is expected to flip it: y scale becomes -1 on the next frame,
		// and the frame after that moves it left.
		dot.position = new Vector3(17.7f, 0f);
		Host.Step();
		Assert.Equal(-1f, dot.localScale.y);
		float x = dot.position.x;
		Host.Step();
		Assert.True(dot.position.x < x);
		float alpha = GameObject.Find("Pulse").GetComponent<SpriteRenderer>().color.a;
		// After 0.2 s the pulsing alpha must have changed and must stay within 0.5 to 1.
		Host.Run(0.2f);
		Assert.InRange(GameObject.Find("Pulse").GetComponent<SpriteRenderer>().color.a, 0.5f, 1f);
		Assert.NotEqual(alpha, GameObject.Find("Pulse").GetComponent<SpriteRenderer>().color.a);
		Assert.InRange(GameObject.Find("Spinner").transform.eulerAngles.z, 180f, 359f);
		Transform cubes = GameObject.Find("Cubes").transform;
		// The generator is expected to have built 100 cube children; the y scale of the one at
		// index 57 must lie between 5 and 15.
		Assert.Equal(100, cubes.childCount);
		Assert.InRange(cubes.GetChild(57).localScale.y, 5f, 15f);
	}

	[Fact]
	public void ParticlesSpawnClearAndFollowTheirPath()
	{
		Scene(() =>
		{
			ParticleSystem sparks = MatchScene.Particles("Sparks");
			sparks.playOnAwake = true;
			sparks.gameObject.AddComponent<AutoDestroyParticles>();
			MatchScene.Solid("Floor", 0f, -3f, 4f, 1f, 0).gameObject.AddComponent<ParticlesOnCollision>().particlesPrefab = sparks.gameObject;
			ParticleSystem path = MatchScene.Particles("Path", MatchScene.At("Emitter", 0f, 0f).transform, true);
			path.playOnAwake = true;
			path.gameObject.AddComponent<ParticlesFollowPath>().target = MatchScene.At("Target", 4f, 0f).transform;
			path.gameObject.GetComponent<ParticlesFollowPath>().path = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			// The stone gets a Rigidbody2D so it falls onto Floor. The collision there should
			// spawn a copy of the Sparks prefab.
			MatchScene.Solid("Stone", 0f, -1f, 0.5f, 0.5f, 0).gameObject.AddComponent<Rigidbody2D>();
		});
		Host.Run(0.8f);
		GameObject sparks = GameObject.Find("Sparks(Clone)");
		// The clone is expected at y -2.5, where the falling stone meets the floor, to two decimal
		// places.
		Assert.Equal(-2.5f, sparks.transform.position.y, 2);
		Host.Run(2f);
		// Two more seconds let AutoDestroyParticles remove the spent clone.
		Assert.Null(GameObject.Find("Sparks(Clone)"));

		ParticleSystem path = GameObject.Find("Path").GetComponent<ParticleSystem>();
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[path.particleCount];
		Assert.True(path.GetParticles(particles) > 5);
		// More than five particles must exist. The first particle's x velocity of 4 matches the
		// distance from Emitter at x 0 to Target at x 4.
		Assert.Equal(4f, particles[0].velocity.x);
	}

	[Fact]
	public void PowerBarsShrinkWithAShotAndTheTouchCameraMovesWhenUsed()
	{
		// A null builder gives an empty level 3. This is the level index the camera's
		// minTouchableLevel refers to.
		Host.AddScene("Level 3", null);
		Host.AddScene("Touch level", () =>
		{
			MatchScene.Pitch();
			GameObject.Find("Main Camera").AddComponent<ShowHideCamera>().minTouchableLevel = 3;
			MatchScene.PowerBar("Bar", Color.red);
			MatchScene.Add<GUIText>("Author").gameObject.AddComponent<AuthorInfo>();
			MatchScene.Add<Animator>("Pose").gameObject.AddComponent<AnimationStartState>();
			MatchScene.Add<DontDestroy>("Kept");
		});
		// With UseTouch set to 1 the camera is expected to move down to y -2.5. After the
		// preference is set to 0 and the level reloaded, it should stay at 0.
		PlayerPrefs.SetInt("UseTouch", 1);
		Host.Load("Touch level");
		Host.Run(0.6f);
		Assert.Equal(-2.5f, Camera.main.transform.position.y, 3);
		Assert.StartsWith("Made in 48 hours", Object.FindObjectOfType<AuthorInfo>().guiText.text);
		Animator pose = GameObject.Find("Pose").GetComponent<Animator>();
		Assert.Equal("Player_idle", pose.state);
		Assert.True(pose.GetBool("isFlying"));

		PowerBarController bar = Object.FindObjectOfType<PowerBarController>();
		RectTransform rect = (RectTransform)bar.transform;
		Assert.Equal(96f, rect.sizeDelta.x);
		// The bar starts 96 wide. One shot plays its particles in the bar's colour and shrinks it
		// to 32 within 0.6 s.
		bar.UpdateBar(1);
		Assert.True(bar.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.Equal(Color.red, bar.GetComponentInChildren<ParticleSystem>().startColor);
		Host.Run(0.6f);
		Assert.Equal(32f, rect.sizeDelta.x);

		// Loading another level must keep the object marked DontDestroy.
		Host.Load("Level 3");
		Host.Step();
		Assert.NotNull(GameObject.Find("Kept"));
		PlayerPrefs.SetInt("UseTouch", 0);
		Host.Load("Touch level");
		Host.Run(0.6f);
		Assert.Equal(0f, Camera.main.transform.position.y, 3);
	}
}
