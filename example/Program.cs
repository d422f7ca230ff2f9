using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the host would: loads the match scene on a device without a keyboard, where the AI
/// plays both sides, runs it frame by frame and prints what happens.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0]) : 60f;
		Host.Reset(7);
		Host.SetDevice(DeviceType.Console, "Example console");
		MatchScene.Register();
		Host.Load("01_GameNormalGoals");

		int kicks = 0;
		for (int second = 1; second <= seconds; second++)
		{
			Host.Run(1f);
			foreach (var played in SoundManager.Played.Skip(kicks).Where(p => p.Key.name.StartsWith("Kick")))
				Console.WriteLine("Kick!");
			kicks = SoundManager.Played.Count;
			Transform ball = GameObject.FindGameObjectWithTag("Ball").transform;
			string players = string.Join("  ", UnityEngine.Object.FindObjectsOfType<PlayerController>()
				.OrderBy(p => p.player).Select(p => p.player + " at " + (Vector2)p.transform.position));
			Console.WriteLine("[" + second + " s] " + players + "  ball at " + (Vector2)ball.position);
		}
	}
}
