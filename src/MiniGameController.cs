/*
 * Runs a single-player mini-game. On Start it selects the saved player, disables every other
 * player and places the chosen one at the spawn point. A ball touching this object's 2D trigger
 * counts as recovered: the ball stops and the football scene loads after two seconds. GameOver
 * instead stops the ball, pauses the player and returns to the main menu after three seconds. The
 * alreadyReturned and isGameOver flags keep each sequence from starting more than once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MiniGameController : MonoBehaviour
{
    public GameObject player;
    public GameObject ball;
    bool isGameOver;
    public GUIText label;
    static MiniGameController instance;
    public static MiniGameController Instance { get { return instance; } }
    bool alreadyReturned;

    void Start()
    {

      // The saved int is cast to Player, and P02 is used when no key exists, so the object looked
      // up is named "Player " plus the enum name, such as "Player P02".
      Player playerType = (Player) PlayerPrefs.GetInt("PlayerController", (int) Player.P02);

      player = GameObject.Find("Player " + playerType);
      SDebug.Log("Selecting player " + playerType);

      // Each active PlayerController other than the selected one is deactivated, so only one
      // player takes part.
      PlayerController[] players = FindObjectsOfType<PlayerController>();
      foreach (var p in players) {
        if (p.gameObject != player) {
          SDebug.Log("Disabling player " + p.name);
          p.gameObject.SetActive(false);
        }
      }

      player.GetComponent<PlayerController>().DoReset();
      player.transform.position = GameObject.Find("MiniGameSpawnPoint").transform.position;

      // Instance is only assigned here in Start, so it stays null before this object's Start has
      // run.
      instance = this;
      alreadyReturned = false;

      label.enabled = false;
    }

    public void OnTriggerStay2D(Collider2D other)
    {
      // OnTriggerStay2D fires on every physics step while the ball overlaps, so the flag makes
      // sure the ball is stopped and the coroutine started only once.
      if (other.CompareTag("Ball") && ! alreadyReturned) {
        alreadyReturned = true;

        ball.GetComponent<BallController>().StopBall(true);
        StartCoroutine("BallRecoveredSequence");
      }
    }

    IEnumerator BallRecoveredSequence()
    {
      label.text = "You recovered the ball!\nKeep on playing!";
      label.enabled = true;
      yield return new WaitForSeconds(2f);

      Application.LoadLevel("01_FootballGame");
    }

    void DoReset()
    {
      label.enabled = false;
      isGameOver = false;

      ball.GetComponent<BallController>().DoReset();
      player.GetComponent<PlayerController>().DoReset();
    }

		public void GameOver()
		{
        if (!isGameOver) {
            isGameOver = true;

            ball.GetComponent<BallController>().StopBall(true);
            player.GetComponent<PlayerController>().DoPause(true);
            StartCoroutine("GameOverSequence");
        }
	}

  IEnumerator GameOverSequence()
  {
    label.text = "You lost your only one ball...\nGame Over!";
    label.enabled = true;
    yield return new WaitForSeconds(3f);

    Application.LoadLevel("00_MainMenu");
  }
}
