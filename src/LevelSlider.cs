/*
 * Builds a horizontal carousel of level images from the updater's sprites, one child Image per
 * sprite spaced imagesDistance apart, each with a DistanceScaler. Update reads left and right
 * input to slide every child one slot with coroutines, and reads confirm to start the selected
 * level. isMoving blocks all input while images slide or a level is starting.
 * descriptionNeedsUpdate makes the updater refresh once per new selection. Starting a level scales
 * up the chosen image, fades to black, then hands off to the StartGameButton on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using InControl;

public class LevelSlider : MonoBehaviour {

	public DescriptionUpdater updater;
	public float displacementTime = 1f;

	public float imagesDistance = 480f;
	public float imagesMinScale = 0.5f;

	public float onSelectedScale = 5f;
	public float onSelectedScaleTime = 1f;

	public float onSelectedFadeDelay = 0.5f;
	public float onSelectedFadeTime = 0.5f;

	Image image;

	/// <summary>
	/// Index of the selected sprite, which is also the number in the selected child's name "Level
	/// N".
	/// </summary>
	int currentIndex;
	/// <summary>
	/// While true, Update handles no input; slide coroutines clear it, but a level start leaves it
	/// set.
	/// </summary>
	bool isMoving;
	bool descriptionNeedsUpdate = true;

	void Awake() {
		if (updater == null) {
			Debug.LogError("Updater is needed");
		}
	}

	void Start() {
		SetupLevels();
	}

	void SetupLevels() {

		Sprite temp = null;

		// Child t is named "Level t" and placed at x = imagesDistance * t; with the default 480,
		// child 2 sits at 960 and child 0 starts centred.
		for (int t = 0; t < updater.levelSprites.Length; t++) {
			temp = updater.levelSprites[t];
			AddLevelChild(temp, t);
		}
	}

	void AddLevelChild(Sprite sprite, int t) {
		GameObject go = new GameObject("Level " + t);
		go.transform.position = Vector3.zero;
		go.transform.parent = this.transform;
		go.layer = LayerMask.NameToLayer("UI");
		Image level = go.AddComponent<Image>();
		level.sprite = sprite;
		level.preserveAspect = true;
		level.SetNativeSize();
		RectTransform rect = go.GetComponent<RectTransform>();
		rect.anchoredPosition = new Vector3(imagesDistance * t, 0f, 0f);
		Vector3 localPos = rect.localPosition;
		// Local z is zeroed after setting the anchored position so each image stays on the canvas
		// plane.
		localPos.z = 0f;
		rect.localPosition = localPos;

		DistanceScaler d = go.AddComponent<DistanceScaler>();
		d.maxDistance = imagesDistance;
		d.minScale = imagesMinScale;
	}

	void Update() {
		if (isMoving) {
			return;
		}

		UpdateDescriptionIfNeeded();

		if (InputManager.ActiveDevice.Action1.WasPressed ||
			Input.GetKeyDown(KeyCode.Return)) {
			StartLevel(currentIndex);
			return;
		}

		if (InputManager.ActiveDevice.Direction.Left.WasPressed ||
			InputManager.ActiveDevice.Direction.Right.WasPressed) {

			// Mathf.Sign gives -1 for left and +1 for right; an axis value of -0.8 gives newIndex
			// = currentIndex - 1.
			float dir = Mathf.Sign(InputManager.ActiveDevice.Direction.X);

			int newIndex = currentIndex + (int) dir;

			// Moves past the first or last level are ignored, so the carousel stops at its ends.
			if (newIndex < 0 || newIndex >= updater.levelSprites.Length) {
				return;
			}

			// The refresh waits until the slide ends, because Update returns early while isMoving
			// is set.
			descriptionNeedsUpdate = true;

			currentIndex = newIndex;
			DisplaceAll(dir);
		}
	}

	void UpdateDescriptionIfNeeded() {
		if (descriptionNeedsUpdate) {
			updater.OnSelected(currentIndex);
			descriptionNeedsUpdate = false;
		}
	}

	void DisplaceAll(float dir) {
		isMoving = true;
		for (int t = 0; t < updater.levelSprites.Length; t++) {
			// Every child is shifted by the same offset, so the order in which children are
			// visited does not matter here.
			RectTransform rect = (RectTransform) transform.GetChild(t);
			StartCoroutine(DisplaceCoroutine(rect, dir));
		}
	}

	IEnumerator DisplaceCoroutine(RectTransform r, float dir) {
		
		// Images move opposite to the input: pressing right (dir = +1) shifts each image 480 left,
		// bringing the next level to where the current one was.
		float offset = -dir * imagesDistance;


		float sourceX = r.anchoredPosition.x;
		float targetX = sourceX + offset;
		float currentTime = 0f;

		while (currentTime < displacementTime) {

			// Linear slide over displacementTime seconds; the loop can exit before the fraction
			// reaches 1, so the position is snapped to targetX afterwards.
			float currentX = Mathf.Lerp(sourceX, targetX, currentTime/displacementTime);
			r.anchoredPosition = new Vector3(currentX, r.anchoredPosition.y, 0f);

			Vector3 pos = r.localPosition;
			pos.z = 0f;
			r.localPosition = pos;

			currentTime += Time.deltaTime;
			yield return null;
		}

		r.anchoredPosition = new Vector2(targetX, r.anchoredPosition.y);

		Vector3 lPos = r.localPosition;
		lPos.z = 0f;
		r.localPosition = lPos;
		isMoving = false;
	}


	void StartLevel(int level) {

		// Demo builds can only start index 1; other choices do nothing.
		if (AppParameters.CurrentReleaseType == AppParameters.ReleaseType.Demo && level != 1) {
			Debug.Log("Poner algo en plan 'solo disponible en version completa'");
			return;
		}

		// Set so Update stops reacting to input during the scale and fade.
		isMoving = true;
		string levelName;

		switch (level) {
			case 0:
				// Index 0 has no scene name; a null name selects tournament mode in
				// OnFadeFinishedStartLevel.
				levelName = null;
				break;
			case 1:
				levelName = "01_GameNormalGoals";
				break;
			case 2:
				levelName = "01_GameShrinkingGoals";
				break;
			case 3:
				levelName = "01_GameBasketGoals";
				break;
			default:
				// Indices above 3 log an error and start nothing.
				Debug.LogError("Invalid index for scene! " + level);
				return;
		} 


		StartCoroutine(FadeScaleAndStart(levelName));
	}

	IEnumerator FadeScaleAndStart(string levelName) {
		// Found by name, since DistanceScaler reorders the children.
		Transform selectedGO = transform.FindChild("Level " + currentIndex);
		selectedGO.GetComponent<DistanceScaler>().enabled = false;

		LeanTween.scale(selectedGO.gameObject, Vector3.one * onSelectedScale, onSelectedScaleTime);

		// With the defaults, the fade begins 0.5 s into the 1 s scale tween, so the two overlap.
		yield return new WaitForSeconds(onSelectedFadeDelay);
		FadeController.Instance.DoFade(Color.black, 1f, delegate {
			OnFadeFinishedStartLevel(levelName);
		}, onSelectedFadeTime);
	}

	void OnFadeFinishedStartLevel(string levelName) {
		// The flag is set on both start paths, just before the level or tournament start runs.
		TournamentController.Instance.doFadeOutOnLevelLoaded = true;

		if (levelName == null) {
			GetComponent<StartGameButton>().StartTournamentMode();
		} else {
			GetComponent<StartGameButton>().StartGame(levelName);	
		}
	}
}
