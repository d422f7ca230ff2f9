/*
 * Button hook that delegates a restart to the GameController singleton.
 */
using UnityEngine;

public class PlayAgainButton : MonoBehaviour
{
	public void PlayAgain ()
	{
		GameController.Instance.PlayAgain();
	}
}
