/*
 * Keeps one persistent instance that moves normalized screen positions relative to the screen
 * centre to compensate for overscan. Start loads the saved X and Y factors and turns the effect on
 * for microconsoles. AdjustOverscan nudges and clamps the factors, ResetValue zeroes them, and
 * SaveValue writes them back to PlayerPrefs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OverscanManager : MonoBehaviour {

    public static OverscanManager Instance { get; private set; }

    [Range(-0.1f, 0.1f)] public float overscanX;
    [Range(-0.1f, 0.1f)] public float overscanY;

    public bool UseOverscan;

	// Use this for initialization
	void Awake () {
        // creation & DDOL
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
	}
	
	void Start() {
        overscanX = PlayerPrefs.GetFloat("OverscanX", 0f);
        overscanY = PlayerPrefs.GetFloat("OverscanY", 0f);

        // The platform check can only switch the flag on; if it was already set in the inspector,
        // it stays true.
        UseOverscan = PlatformManager.IsMicroconsole() || UseOverscan;
	}

    public void AdjustOverscan(Vector2 adjust)
    {
        overscanX += adjust.x;
        overscanY += adjust.y;

        // The clamp matches the inspector Range, so each factor stays within -0.1 to 0.1.
        overscanX = Mathf.Clamp(overscanX, -0.1f, 0.1f);
        overscanY = Mathf.Clamp(overscanY, -0.1f, 0.1f);
    }

    internal Vector2 Convert(Vector2 screenPos)
    {
        if (UseOverscan)
        {
            // Example with overscanX 0.1: x=0 has delta 0.5 and becomes -0.05, x=1 becomes 1.05,
            // and x=0.5 is unchanged. Positive factors push points away from the centre and
            // negative ones pull them in.
            float deltaX = 0.5f - screenPos.x;
            float deltaY = 0.5f - screenPos.y;
            screenPos.x -= deltaX * overscanX;
            screenPos.y -= deltaY * overscanY;

            return screenPos;
        }
        else
        {
            return screenPos;
        }
    }

    internal void ResetValue()
    {
        overscanX = 0f;
        overscanY = 0f;
    }

    internal void SaveValue()
    {
        PlayerPrefs.SetFloat("OverscanX", overscanX);
        PlayerPrefs.SetFloat("OverscanY", overscanY);
    }
}
