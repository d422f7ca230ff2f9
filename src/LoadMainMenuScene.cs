/*
 * Shows a fake loading percentage on the attached TextMeshPro for waitTime seconds. It then shows
 * 100%, waits completedWaitTime, and loads the level at index levelToLoad.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class LoadMainMenuScene : MonoBehaviour
{
	private TextMeshPro	loadingText;
	
	public int levelToLoad = 1;
	
	public float waitTime = 2f;
	
	public float completedWaitTime = 0.1f;
	
	void Start ()
	{
		loadingText = GetComponent<TextMeshPro>();
		
		StartCoroutine(LoadNextScene());
	}
	
	IEnumerator LoadNextScene ()
	{
		float currentTime = 0f;
		
		while(currentTime < waitTime)
		{
			// Percentage grows linearly with elapsed time. With waitTime 2, after 1 second it
			// reads 50%. A zero waitTime skips the loop.
			loadingText.text = string.Format("{0:00}%", currentTime / waitTime * 100f);
			
			currentTime += Time.deltaTime;
			
			yield return null;
		}
		
		loadingText.text = "100%";
		
		yield return new WaitForSeconds(completedWaitTime);
		
		Application.LoadLevel(levelToLoad);
	}
}
