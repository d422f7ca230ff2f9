/*
 * Runs a two-player match up to goalsToWin. Start spawns any missing player at its start marker
 * and binds each player's input device. SetupForFreshStart then zeroes the scores, resets the
 * bars, hides the game-over canvas and schedules a full reset. A goal arrives through
 * PlayerScored, or through BallLostV2 when the ball leaves the pitch. A goal short of the win
 * schedules ResetAfterScore; the winning one leads to GoalDestroyed, which kills the loser and
 * then either moves the tournament on or shows the game-over canvas.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The match: players, scores, the reset after each goal and the end of the game. Player 1 defends
/// p1Goal and attacks p2Goal.
/// </summary>
public class GameControllerBase : MonoBehaviour {

	public static GameControllerBase Instance { get; private set; }

	public GameObject p1Goal;
	public GameObject p2Goal;
	public Transform p1StartPosition;
	public Transform p2StartPosition;
	public int goalsToWin = 5;
	public float resetDelay = 1f;

	public PowerBarController p1PowerBar;
	public PowerBarController p2PowerBar;
	public GameObject gameOverCanvas;

	int p1Score;
	int p2Score;
	/// <summary>
	/// Cleared on every reset, so a ball lost before anyone touches it scores for nobody.
	/// </summary>
	Player lastTouched = Player.None;

	protected virtual void Awake() {
		Instance = this;
	}

	void Start() {
		foreach (Player p in new[] { Player.P01, Player.P02 }) {
			if (FindPlayer(p) == null) {
				PlayersSpawner.Instance.Spawn(p, GetInitialPosition(p));
			}
			InputController.Instance.SetInputDevice(p, InputController.Instance.GetVirtualController(p).GetDevice());
		}
		SetupForFreshStart();
	}

	public virtual void SetupForFreshStart() {
		p1Score = 0;
		p2Score = 0;
		if (p1PowerBar != null) p1PowerBar.DoReset();
		if (p2PowerBar != null) p2PowerBar.DoReset();
		if (gameOverCanvas != null) gameOverCanvas.SetActive(false);
		// True resets the players as well; resets after an ordinary goal leave them where they
		// stand.
		ResetAfterScore(true);
	}

	public virtual void ResetAfterScore(bool doReset = false) {
		// Each call starts its own coroutine, so two calls close together both run their reset.
		StartCoroutine(ResetCoroutine(doReset));
	}

	IEnumerator ResetCoroutine(bool doReset) {
		yield return new WaitForSeconds(resetDelay);

		lastTouched = Player.None;
		Ball().DoReset();
		foreach (CheckGoal goal in FindObjectsOfType<CheckGoal>()) {
			goal.CanScoreAgain();
		}
		if (doReset) {
			foreach (PlayerController p in FindObjectsOfType<PlayerController>()) {
				p.DoReset();
			}
		}
	}

	/// <summary>
	/// True once p reaches goalsToWin; the goal is then destroyed by its caller.
	/// </summary>
	public bool PlayerScored(Player p) {
		// Pre-increment yields the new score: with goalsToWin 3 and P1 on 2 goals, this gives 3,
		// so the method returns true and schedules no reset.
		int score = p == Player.P01 ? ++p1Score : ++p2Score;
		SDebug.Log("Goal for " + p + ": " + p1Score + " - " + p2Score);

		// The conceding player's bar shows what the scorer still lacks: P1's first goal of three
		// sets p2PowerBar to 2.
		PowerBarController bar = p == Player.P01 ? p2PowerBar : p1PowerBar;
		if (bar != null) bar.UpdateBar(goalsToWin - score);

		if (score >= goalsToWin) {
			return true;
		}
		ResetAfterScore(false);
		return false;
	}

	public void GoalDestroyed(GameObject goal) {
		Player winner = goal.GetComponent<CheckGoal>().scoringPlayer;
		SDebug.Log("Game over: " + winner + " wins");

		PlayerController loser = FindPlayer(winner == Player.P01 ? Player.P02 : Player.P01);
		if (loser != null) loser.Die();
		Ball().StopBall(true);

		TournamentController tournament = TournamentController.Instance;
		if (tournament != null && tournament.isTournamentMode) {
			tournament.AddVictory(winner);
			if (tournament.IsGameOver()) {
				Application.LoadLevel("00_MainMenu");
			} else {
				tournament.LoadNextLevel();
			}
		} else if (gameOverCanvas != null) {
			gameOverCanvas.SetActive(true);
		}
	}

	public void TouchedBall(Player p) {
		lastTouched = p;
	}

	/// <summary>
	/// The ball left the pitch: the player who did not touch it last scores; an untouched ball is served again.
	/// </summary>
	public void BallLostV2() {
		Ball().StopBall(true);
		if (lastTouched == Player.None) {
			ResetAfterScore(false);
			return;
		}
		Player scorer = lastTouched == Player.P01 ? Player.P02 : Player.P01;
		if (PlayerScored(scorer)) {
			// A P1 score ends in p2Goal, whose CheckGoal names P01 as its scoring player in
			// MatchScene, so GoalDestroyed reads the right winner.
			GoalDestroyed(scorer == Player.P01 ? p2Goal : p1Goal);
		}
	}

	public void PauseGame(bool pause) {
		Time.timeScale = pause ? 0f : 1f;
		foreach (PlayerController p in FindObjectsOfType<PlayerController>()) {
			p.DoPause(pause);
		}
	}

	public void PlayAgain() {
		SetupForFreshStart();
	}

	public Vector3 GetInitialPosition(Player p) {
		return p == Player.P01 ? p1StartPosition.position : p2StartPosition.position;
	}

	public Vector2 PositionForPlayerTargetGoal(Player p) {
		return (p == Player.P01 ? p2Goal : p1Goal).transform.position;
	}

	PlayerController FindPlayer(Player p) {
		foreach (PlayerController c in FindObjectsOfType<PlayerController>()) {
			if (c.player == p) return c;
		}
		return null;
	}

	BallController Ball() {
		// Looked up by tag on every call; this fails if no object carries the Ball tag.
		return GameObject.FindGameObjectWithTag("Ball").GetComponent<BallController>();
	}
}
