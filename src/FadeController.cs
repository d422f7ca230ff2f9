using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a full-screen image; one instance is kept across scene loads.
/// </summary>
public class FadeController : MonoBehaviour {

	public static FadeController Instance { get; private set; }

	public Image fadeImage;
	public float fadeTime = 0.5f;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// A time below 0 takes fadeTime; onDone, when given, is called once the fade ends.
	/// </summary>
	public void DoFade(Color color, float targetAlpha, System.Action onDone, float time) {
		StopAllCoroutines();
		StartCoroutine(FadeCoroutine(color, targetAlpha, onDone, time < 0 ? fadeTime : time));
	}

	IEnumerator FadeCoroutine(Color color, float targetAlpha, System.Action onDone, float time) {
		float startAlpha = fadeImage.color.a;
		float currentTime = 0f;

		while (currentTime < time) {
			color.a = Mathf.Lerp(startAlpha, targetAlpha, currentTime / time);
			fadeImage.color = color;
			currentTime += Time.deltaTime;
			yield return null;
		}

		color.a = targetAlpha;
		fadeImage.color = color;

		if (onDone != null) {
			onDone();
		}
	}
}
