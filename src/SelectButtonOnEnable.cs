/*
 * Whenever this object is enabled, it waits framesToWait frames and then makes itself the event
 * system's selected object. When disabled, it clears the selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class SelectButtonOnEnable : MonoBehaviour
{
	private BaseEventData		bed;
	
	public int					framesToWait = 1;
	
	void Awake ()
	{
		// Event data is built once and reused for each selection.
		bed = new BaseEventData(EventSystemManager.currentSystem);
	}
	
	void OnEnable ()
	{
		StartCoroutine(EnableButton());
	}
	
	void OnDisable ()
	{
		EventSystemManager.currentSystem.SetSelectedGameObject(null, null);
	}
	
	IEnumerator EnableButton ()
	{
		int t = 0;
		
		// With framesToWait 0, the loop is skipped and selection happens within OnEnable itself.
		// With 1, it happens on the next frame.
		while (t < framesToWait)
		{
			SDebug.Log("Frame " + t);
			yield return null;
			
			t++;
		}
		SDebug.Log("Enabling " + gameObject.name);
		EventSystemManager.currentSystem.SetSelectedGameObject(gameObject, bed);
	}
}
