/*
 * Treats a goal's vertical scale as its remaining health. Start sets the per-hit damage to
 * initialHeight / hitsForWinning, resets the scale, and installs GoalHit as CheckGoal's handler.
 * Each hit lowers currentHeight (clamped to 0..1) by that damage and tweens the scale;
 * ReceiveEnergyFromOtherPlayer raises it the same way after a delay. HitGoal reports the goal as
 * destroyed at or below half a hit, and otherwise asks GameController to reset after the score.
 */
using UnityEngine;

public class GoalHeight : MonoBehaviour {

    // Editor config
    public Player player = Player.None;
    public float initialHeight = 0.8f;
    public int hitsForWinning = 5;
    private float hitDamage = 0.1f;
    public LeanTweenType easeType = LeanTweenType.easeInOutBounce;

    public enum HitMode { Reduce, Increase }

    float screenHeight;
    float currentHeight;

    public ParticleSystem giveParticles;
    public ParticleSystem receiveParticles;

    Vector3 initialScale = Vector3.zero;

	// Use this for initialization
	void Start () {
        // With the defaults 0.8 / 5, each hit removes 0.16.
        hitDamage = initialHeight / hitsForWinning;

        SDebug.Log("Hit damage: " + hitDamage);


        // A height of 1 equals half the orthographic size, which is a quarter of the visible
        // height.
        screenHeight = Camera.main.orthographicSize * 0.5f;
        initialScale = transform.localScale;

        DoReset();

        GetComponent<CheckGoal>().GoalHitFunc = GoalHit;

	}

    bool GoalHit(Player p)
    {
        return HitGoal(HitMode.Reduce, 0.5f, 0);
    }

    bool HitGoal( HitMode mode = HitMode.Reduce, float time = 0.5f, float delay = 0 )
    {
        float offset = hitDamage * (mode == HitMode.Reduce ? -1 : 1);

        SDebug.Log("Setting " + gameObject.name + " offset " + offset);
        currentHeight += offset;
        currentHeight = Mathf.Clamp01(currentHeight);

        LeanTween.scaleY(this.gameObject, currentHeight * screenHeight, time).setEase(easeType).setDelay(delay);

        SDebug.Log(gameObject.name + " - Current Height: " + currentHeight);
        // The half-hit threshold absorbs float drift: after five hits, 0.8 - 5*0.16 may land
        // slightly above zero but stays below 0.08.
        bool destroyGoal = (currentHeight <= hitDamage * 0.5f);

        if ( !destroyGoal )
        {
            // Increase calls pass here as well, so receiving energy also triggers
            // ResetAfterScore(false).
            GameController.Instance.ResetAfterScore(false);
        }

        return destroyGoal;
    }

    public void SaveGoalHeight()
    {
        // The key is "Goal_" plus the Player enum name.
        string key = "Goal_" + player;
        PlayerPrefs.SetFloat(key, currentHeight);
        SDebug.Log("Set " + key + " to " + currentHeight);
    }

    internal void GiveEnergyToOtherPlayer()
    {
        giveParticles.Play();
    }

    private void GameOver()
    {
        GameController.Instance.GoalDestroyed(this.gameObject);
    }

    internal void ReceiveEnergyFromOtherPlayer()
    {
        // Delaying the gain by giveParticles' lifetime makes it start once the given particles
        // would have expired.
        float offset = giveParticles.startLifetime;
        receiveParticles.startLifetime = offset;
        receiveParticles.Play();

        float delay = offset;
     

        HitGoal(HitMode.Increase, 0.5f, delay);
    }

    internal void DoReset()
    {
        initialScale.y = screenHeight * initialHeight;
        this.transform.localScale = initialScale;

        currentHeight = initialHeight;
    }

}
