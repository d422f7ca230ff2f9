/*
 * Spins an obstacle about its z axis at angularSpeed degrees per second: clockwise for Right,
 * counterclockwise for Left, or a coin flip when randomDirection is set. It can start from a
 * random angle, and DoReset picks a new random direction.
 */
using UnityEngine;

public class RotateObstacle : MonoBehaviour {

    Rigidbody2D rb;
    

    // Editor
    public enum Direction{Left,Right}
    public Direction rotationDirection = Direction.Right;
    public bool randomDirection = false;
    public float angularSpeed = 90;

    public bool randomStart = true;

    float direction = 1;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        direction = (rotationDirection == Direction.Right) ? 1 : -1;

        if ( randomDirection )
        {
            direction = Random.value < 0.5f ? -1 : 1;
        }
    }

	// Use this for initialization
	void Start () {

        if (randomStart)
        {
            float random = Random.value * 360;
            rb.rotation = random;
        }
	}

	void FixedUpdate () {
        // Rotates the transform directly rather than through the rigidbody; inside FixedUpdate,
        // Time.deltaTime returns the fixed step.
        transform.Rotate(Vector3.back, angularSpeed * direction * Time.deltaTime, Space.Self);    
    }

    internal void DoReset()
    {
        if (randomDirection)
        {
            direction = Random.value < 0.5f ? -1 : 1;
        }
    }
}
