/*
 * Keeps one spawner across scenes and builds two players from a prefab. SpawnPlayers creates both
 * players only when fewer than two Player-tagged objects exist, then puts both into unpaused AI
 * play. PreparePlayersForGameScene links each existing player to its virtual controller and falls
 * back to AI when there is none. EnablePlayers pauses or unpauses both players together.
 */
using UnityEngine;

public class PlayersSpawner : MonoBehaviour
{
    public int[] singlePlayerLevels;
    public bool player2AI;

    public GameObject playerPrefab;
    GameObject player1;
    GameObject player2;

    public Vector2 player1Position = new Vector2(.1f, .07f);
    public Color player1Color = Color.red;
    public bool player1StartAsAI = true;

    public Vector2 player2Position = new Vector2(.9f, .07f);
    public Color player2Color = Color.blue;
    public bool player2StartAsAI = true;

    /// <summary>
    /// Only the surviving spawner sets this, in its Start, so it is null until then.
    /// </summary>
    public static PlayersSpawner Instance = null;

    // Use this for initialization
    void Start () {
      // FindObjectsOfType also counts this object, so a count above one means another spawner is
      // present; this one then destroys itself instead of becoming Instance.
      if (FindObjectsOfType<PlayersSpawner>().Length > 1) {
        SDebug.Log("PlayerSpawner - Duplicated, auto-destroying");
        Destroy(gameObject);
      }
      else {
        Instance = this;
        DontDestroyOnLoad(gameObject);
      }
    }

    public void SpawnPlayers()
    {
      // Evita duplicação
      SDebug.Log("PlayerSpawner - Start");
      // If two or more Player-tagged objects already exist, no new players are spawned.
      int playersFound = GameObject.FindGameObjectsWithTag("Player").Length;
      SDebug.Log("Found " + playersFound + " players");
      if (playersFound < 2) {
        SDebug.Log("PlayerSpawner - Spawning players");
        Setup();
      }

      // This runs on both branches and reads the player1 and player2 fields, so it relies on Setup
      // having assigned them in this call or an earlier one.
      StartAutoPlaying();
    }

    void Setup ()
    {
      player1 = Spawn(Player.P01, player1Position, player1Color);
      player2 = Spawn(Player.P02, player2Position, player2Color);
    }

    /// <summary>
    /// Instantiates the prefab, names it "Player " plus the enum name, sets and applies its screen
    /// position and colour, and links it to that player's virtual controller. isAI comes from
    /// player1StartAsAI for P01 and from player2StartAsAI for any other value.
    /// </summary>
    public GameObject Spawn(Player playerNumber, Vector2 startPosition, Color color)
    {
      GameObject newPlayer = (GameObject) Instantiate(playerPrefab);
      newPlayer.name = "Player " + playerNumber;

      newPlayer.GetComponent<ScreenPosition>().screenPos = startPosition;
      newPlayer.GetComponent<ScreenPosition>().UpdateScreenPosition();

      newPlayer.GetComponent<PlayerColor>().color = color;
      newPlayer.GetComponent<PlayerColor>().ColorNow();

      newPlayer.GetComponent<PlayerController>().player = playerNumber;
      newPlayer.GetComponent<PlayerController>().virtualController = InputController.Instance.GetController(playerNumber);
      newPlayer.GetComponent<PlayerController>().isAI = (int) playerNumber == (int) Player.P01 ? player1StartAsAI : player2StartAsAI;

      return newPlayer;
    }

    /// <summary>
    /// Practice mode keeps only player 1 active: both players are prepared as for a game scene,
    /// then player 2 is deactivated.
    /// </summary>
    void PreparePlayersForPracticeScene()
    {
      PreparePlayersForGameScene();
      player2.SetActive(false);
    }

    /// <summary>
    /// Alpha is written into the stored colour fields themselves, so later respawns and scene
    /// preparations also use opaque colours.
    /// </summary>
    void StartAutoPlaying()
    {
      player1.GetComponent<PlayerController>().isAI = true;
      player2.GetComponent<PlayerController>().isAI = true;

      player1.GetComponent<PlayerController>().DoPause(false);
      player2.GetComponent<PlayerController>().DoPause(false);

      player1Color.a = 1f;
      player1.GetComponent<PlayerColor>().color = player1Color;
      player1.GetComponent<PlayerColor>().ColorNow();

      player2Color.a = 1f;
      player2.GetComponent<PlayerColor>().color = player2Color;
      player2.GetComponent<PlayerColor>().ColorNow();

      player1.SetActive(true);
      player2.SetActive(true);

      player1.GetComponent<PlayerController>().ResetForNewScene();
      player2.GetComponent<PlayerController>().ResetForNewScene();
    }

    void PreparePlayersForGameScene()
    {
      // Each player is skipped when its field is null, so this is a no-op for players not yet
      // spawned.
      if (player1 != null)
      {
        SDebug.Log("Activating P1");

        // desativa para evitar bugs cascata entre os controles demandados por OnEnable
        player1.SetActive(false);

        player1.GetComponent<PlayerController>().virtualController = InputController.Instance.GetController(Player.P01);
        // A player with no virtual controller for its slot becomes AI; one with a controller is
        // controlled by a human.
        player1.GetComponent<PlayerController>().isAI = player1.GetComponent<PlayerController>().virtualController == null;
        player1.GetComponent<PlayerController>().ResetForNewScene();

        player1.GetComponent<PlayerColor>().color = player1Color;
        player1.GetComponent<PlayerColor>().ColorNow();

        player1.SetActive(true);
      }
      if (player2 != null)
      {
        SDebug.Log("Activating P2");

        //desativa para evitar bugs em cascata entre os controles demandados por OnEnable
        player2.SetActive(false);

        player2.GetComponent<PlayerController>().virtualController = InputController.Instance.GetController(Player.P02);
        player2.GetComponent<PlayerController>().isAI = player2.GetComponent<PlayerController>().virtualController == null;
        player2.GetComponent<PlayerController>().ResetForNewScene();

        player2.GetComponent<PlayerColor>().color = player2Color;
        player2.GetComponent<PlayerColor>().ColorNow();

        player2.SetActive(true);
      }
    }

    public void EnablePlayers(bool enable)
    {
      // Does nothing unless both players exist; enable true unpauses both, false pauses both.
      if (player1 != null && player2 != null)
      {
        // nosso jeito informal de fazer a unpause
        player1.GetComponent<PlayerController>().DoPause(!enable); //pode destravar o controle dos jogadores
        player2.GetComponent<PlayerController>().DoPause(!enable);
      }
    }

    /// <summary>
    /// Chooses the stored colour by player (player1Color for P01, player2Color otherwise) and
    /// returns the new PlayerController; the Vector3 is converted to Vector2, which drops z.
    /// </summary>
    internal PlayerController Spawn(Player player, Vector3 p1StartPosition)
    {
        return Spawn(player, p1StartPosition, player == Player.P01 ? player1Color : player2Color).GetComponent<PlayerController>();
    }
}
