/*
 * Clicking resets both scores and the last played level, stores the player count, then loads the
 * football scene.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour 
{
	public int players = 2;
	
	void OnMouseDown ()
	{
		PlayerPrefs.SetInt("Player1Score", 0);
		PlayerPrefs.SetInt("Player2Score", 0);
		PlayerPrefs.SetInt("NumberOfPlayers", players);
		// -1 means no level has been played yet.
		PlayerPrefs.SetInt("LastPlayedLevel", -1);
		
		Application.LoadLevel("01_FootballGame");
	}
}
