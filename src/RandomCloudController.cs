/*
 * Moves one cloud sprite rightward across the sky in a loop. DoReset picks a random sprite,
 * mirroring, speed, height and gradient colour, then places the cloud just left of the view. It
 * waits a random time between the limits from SetWaitingTime and then lets Update move the cloud.
 * Once the cloud passes the right edge plus its own width, Update stops it and starts DoReset
 * again.
 */
using UnityEngine;
using System.Collections;

public class RandomCloudController : MonoBehaviour {

	public Sprite[] sprites;
	public Gradient colorGradient;

	public float minSpeed = 10f;
	public float maxSpeed = 20f;

	public float minHeight = .8f;
	SpriteRenderer sprite;
	float speed;
	float screenLimit;
	float minWaitTime;
	float maxWaitTime;
	bool isMoving;
	float spriteWidth;

	void Awake ()
	{
		sprite = GetComponent<SpriteRenderer>();
		// Half the visible world width of the orthographic main camera, which is the right edge
		// when the camera is centred on x=0. For example, size 5 and aspect 16/9 give about 8.9.
		screenLimit = Camera.main.orthographicSize * Camera.main.aspect;
	}

	void Start ()
	{
		StartCoroutine(DoReset());
	}

	void Update ()
	{
		// isMoving stays false during DoReset's wait, so the cloud holds still off-screen until
		// the wait ends.
		if ( ! isMoving) {
			return;
		}

		transform.Translate(Vector3.right*speed*Time.deltaTime, Space.World);

		if (transform.position.x > screenLimit + spriteWidth) {
			isMoving = false;
			StartCoroutine(DoReset());
		}
	}

	public void SetWaitingTime (float min, float max)
	{
		minWaitTime = min;
		maxWaitTime = max;
	}

	IEnumerator DoReset ()
	{
		// configure sprite
		var idx = Random.Range(0, sprites.Length);
		sprite.sprite = sprites[idx];

		// changing direction
		Vector3 newScale = Vector3.one;
		newScale.x = (Random.value < 0.5f) ? -1f : 1f;
		newScale.y = (Random.value < 0.5f) ? -1f : 1f;
		transform.localScale = newScale;

		// choosing a speed
		speed = Random.Range(minSpeed, maxSpeed);

		// choose a y position
		float yPos = Random.Range(minHeight, 1f);

		// outside the screen
		spriteWidth = sprite.sprite.bounds.size.x;
		// Viewport x=0 is the left screen edge, and subtracting the sprite width places the cloud
		// fully outside the view before it starts moving.
		var position = (Vector2) Camera.main.ViewportToWorldPoint(new Vector3(0f, yPos, 1f));
		position.x -= spriteWidth;
		transform.position = position;

		// cor
		sprite.color = colorGradient.Evaluate(Random.value);

		// If SetWaitingTime was never called, both limits are 0 and the cloud starts moving at
		// once.
		yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));

		isMoving = true;
	}
}
