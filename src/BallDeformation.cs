/*
 * Squashes and turns the ball sprite to follow the rigidbody's motion. Start takes the Punch
 * component's superPunchForce as the top speed and scales it by minSpeedFactor to get the speed
 * where squashing begins. Each frame UpdateScale eases the child "BallSprite" scale toward a
 * target, and UpdateRotation turns the body toward its direction of travel. OnGUI prints the
 * latest angle and speed.
 */
using UnityEngine;

public class BallDeformation : MonoBehaviour {

    private Rigidbody2D rb;

    private float minSpeedForDeformation;
    private float maxSpeedForDeformation;

    public float rotationSpeed = 360;

    public float minScalePercent = 0.5f;
    public float maxLengthScale = 1f;
    public float scaleSpeed = 1;

    public float minSpeedFactor = 0.5f;

    Transform spriteTransform;
    private float _deg;
    Vector3 _newScale = Vector3.one;

    void Awake()
    {
        rb = this.rigidbody2D;
        spriteTransform = transform.FindChild("BallSprite");
    }

	// Use this for initialization
	void Start () {
        Punch p = FindObjectOfType<Punch>();
        maxSpeedForDeformation = p.superPunchForce;
        // With superPunchForce 20 and the default factor 0.5, squashing starts above speed 10.
        minSpeedForDeformation = maxSpeedForDeformation * minSpeedFactor;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateScale();
        UpdateRotation();
	}

    private void UpdateRotation()
    {
        // Atan2 gives 0 for motion along +x, so subtracting 90 makes the body's up axis point
        // along the motion; moving straight up gives 90 - 90 = 0.
        _deg = (Mathf.Atan2(rb.velocity.y, rb.velocity.x) * Mathf.Rad2Deg) - 90;
        // LerpAngle takes the short way around and clamps its factor to 1; with rotationSpeed 360
        // it reaches 1 at any frame of 1/360 s or longer, so the body snaps to the heading.
        rb.MoveRotation(Mathf.LerpAngle(rb.rotation, _deg, rotationSpeed * Time.deltaTime));
    }

    void UpdateScale()
    {
        float speed = rb.velocity.magnitude;

        // Below the threshold the target is (1,1,1), so the sprite eases back to round.
        _newScale = Vector3.one;
        if ( speed > minSpeedForDeformation )
        {
            // Rising squeezes the width, falling squeezes the height, down to minScalePercent; at
            // speed 15 of 20 the scale is 0.5.
            if ( rb.velocity.y > 0 )
            {
                _newScale.x = Mathf.Max(minScalePercent, 1f - (speed / maxSpeedForDeformation));
            }
            else
            {
                _newScale.y = Mathf.Max(minScalePercent, 1f - (speed / maxSpeedForDeformation));
            }
        }


        // MoveTowards limits the change to scaleSpeed per second; at 1 per second, going from 1 to
        // 0.5 takes half a second.
        _newScale.x = Mathf.MoveTowards(spriteTransform.localScale.x, _newScale.x, scaleSpeed * Time.deltaTime);
        _newScale.y = Mathf.MoveTowards(spriteTransform.localScale.y, _newScale.y, scaleSpeed * Time.deltaTime);
        
        spriteTransform.localScale = _newScale;
       
    }

    void OnGUI()
    {
        GUILayout.Space(50);
        GUILayout.Label("Ball rotation: " + (_deg));
        GUILayout.Label("Ball speed magnitude: " + rb.velocity.magnitude);
    }
}
