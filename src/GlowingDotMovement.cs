/*
 * Moves an object back and forth along one axis at a random speed. It turns around once it passes
 * a limit taken from the main orthographic camera. Each turn mirrors the sprite vertically, picks
 * a new speed, and can place the object at a random height.
 */
using UnityEngine;

public class GlowingDotMovement : MonoBehaviour {

    public enum Mode { Vertical, Horizontal }
    public Mode mode;
    public float minSpeed = 10;
    public float maxSpeed = 25;
    float speed;
    float direction = 1;
    public float minHeight = 0.3f;
    public float maxHeight = 0.9f;
    public bool randomHeight = false;

    float worldLimit;

	// Use this for initialization
	void Start () {
        // The limit is twice the camera's half-extent on that axis, so the object travels well
        // past the screen edge before turning; with size 5 and aspect 1.6, horizontal mode turns
        // at ±16.
        worldLimit = (Camera.main.orthographicSize * 2) * (mode == Mode.Vertical ? 1 : Camera.main.aspect);

        speed = Random.Range(minSpeed, maxSpeed);
        
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate((mode == Mode.Horizontal ? Vector3.right : Vector3.up) * direction * speed * Time.deltaTime, Space.World);

        float pos = mode == Mode.Horizontal ? transform.position.x : transform.position.y;

        if ((direction > 0 && pos > worldLimit) || (direction < 0 && pos < -worldLimit))
        {
            Flip();
        }

    }

    void Flip()
    {
        Vector3 scale = transform.localScale;
        scale.y *= -1;
        transform.localScale = scale;

        direction *= -1;

        if (randomHeight)
        {
            Vector3 pos = transform.position;
            float limit = Camera.main.orthographicSize*0.5f;
            // The range is -limit*minHeight..limit*maxHeight; with orthographicSize 5 the limit is
            // 2.5, so the defaults give y between -0.75 and 2.25.
            float randomHeight = Random.Range(-limit*minHeight, limit*maxHeight);
            pos.y = randomHeight;
            transform.position = pos;
        }

        speed = Random.Range(minSpeed, maxSpeed);
    }
}
