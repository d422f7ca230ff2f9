/*
 * Ping-pongs a sprite's alpha between minAlpha and maxAlpha forever with LeanTween, using a random
 * per-object time between minTime and maxTime seconds for each direction, and leaves the RGB
 * alone.
 */
using UnityEngine;

public class PulseAlpha : MonoBehaviour {

    public float minAlpha = 0.5f;
    public float maxAlpha = 1f;
    public float minTime = 0.5f;
    public float maxTime = 5f;

    Color currentColor;
    SpriteRenderer sprite;

    
	// Use this for initialization
	void Start () {
        float time = Random.Range(minTime, maxTime);

        sprite = GetComponent<SpriteRenderer>();
        LeanTween.value(this.gameObject, onValueUpdated, minAlpha, maxAlpha, time ).
            setLoopPingPong();
	}
	
	
    void onValueUpdated( float val )
    {
        currentColor = sprite.color;
        currentColor.a = val;
        sprite.color = currentColor;
    }
}
