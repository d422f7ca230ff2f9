/*
 * Starts either a single chosen level or a tournament. Both set the shared TournamentController's
 * mode flag before the level loads.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour
{
	public void StartGame (string levelName)
	{
		TournamentController.Instance.isTournamentMode = false;
		
		Application.LoadLevel(levelName);
	}
	
	public void StartTournamentMode ()
	{
		TournamentController.Instance.isTournamentMode = true;
		// The reset must come before GetLevel, which draws from the level pool that the reset
		// refills.
		TournamentController.Instance.DoReset();
		
		string l = TournamentController.Instance.GetLevel();
		
		SDebug.Log("Starting tournament mode! " + l);
		
		Application.LoadLevel(l);
	}
}
