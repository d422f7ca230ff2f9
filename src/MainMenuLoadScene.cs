using UnityEngine;

public class MainMenuLoadScene : MonoBehaviour
{
	void Start ()
	{
		// To fix resuming a paused timeScale when returning to the main menu
		Time.timeScale = 1f;
	}

	public void LoadScene (string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
	
	public void ExitGame ()
	{
		Application.Quit();
	}
}
