/*
 * Persistent singleton that runs a tournament. It keeps a pool of unplayed levels and each
 * player's victory count. Starting a tournament calls DoReset to refill the pool, then GetLevel to
 * draw levels at random without repeats. LoadNextLevel fades to white before loading, and
 * OnLevelWasLoaded fades back in.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentController : MonoBehaviour
{
	public static TournamentController Instance{get; private set; }
	public bool isTournamentMode{get;set;}
	
	public string[] gameLevels;
	
	[HideInInspector]
	public bool			doFadeOutOnLevelLoaded = false;
	
	private List<string> levels = new List<string>();
	
	private int p1Victories = 0;
	private int p2Victories = 0;
	
	private FadeController fadeController;
	
	void Awake ()
	{
		// A copy that arrives with a reloaded scene destroys itself, so the first instance and its
		// state survive.
		if (FindObjectsOfType(typeof(TournamentController)).Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			
			fadeController = FadeController.Instance;
			
			DontDestroyOnLoad(gameObject);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		DoReset();
	}
	
	public void DoReset ()
	{
		p1Victories = 0;
		p2Victories = 0;
		
		levels.Clear();
		levels.AddRange(gameLevels);
	}
	
	public string GetLevel ()
	{
		if (IsGameOver())
		{
			Debug.LogError("No more levels!");
			
			return null;
		}
		
		int q = Random.Range(0, levels.Count);
		
		string l = levels[q];
		
		// Removing the drawn level means no level repeats until the next reset.
		levels.RemoveAt(q);
		
		return l;
	}
	
	public bool IsGameOver ()
	{
		// The tournament ends when the pool is empty or a player has reached the winning count.
		return LevelsLeft() < 1 || WinnerPlayer() != Player.None;
	}
	
	public int LevelsLeft ()
	{
		return levels.Count;
	}
	
	public void AddVictory (Player p)
	{
		if (p == Player.P01)
		{
			p1Victories++;
		}
		else if (p == Player.P02)
		{
			p2Victories++;
		}
		else
			Debug.LogError("Invalid player: " + p);
	}
	
	public int Victories (Player p)
	{
		if (p == Player.P01)
			return p1Victories;
		else
			return p2Victories;
	}
	
	private Player WinnerPlayer ()
	{
		// Majority of all levels. With 5 levels n is 3, and with 4 levels n is also 3. The checks
		// use ==, so a count above n is not treated as a win.
		int n = gameLevels.Length / 2 + 1;
		
		Debug.Log("Victories to Win: " + n);
		
		if (p1Victories == n)
		{
			return Player.P01;
		}
		else if (p2Victories == n)
		{
			return Player.P02;
		}
		
		return Player.None;
	}
	
	internal void LoadNextLevel()
	{
		string nextLevel = GetLevel();
		
		if (nextLevel != null)
		{
			// Set before the fade so that OnLevelWasLoaded fades the new level back in.
			doFadeOutOnLevelLoaded = true;
			
			fadeController.DoFade(Color.white, 1f,
			delegate()
			{
				Application.LoadLevel(nextLevel);
			}, -1f);
		}
		else
			Debug.LogError("Cant load next level: null level");
	}
	
	void OnLevelWasLoaded (int level)
	{
		// Scene index 0 gets no fade-in.
		if (level == 0)
			return;
		
		if (doFadeOutOnLevelLoaded)
		{
			doFadeOutOnLevelLoaded = false;
			
			fadeController.DoFade(Color.white, 0f, null, -1f);
		}
	}
}
