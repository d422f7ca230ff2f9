/*
 * Handles a ball striking a goal. The ball is stopped and hidden, and the per-goal GoalHitFunc,
 * set by GoalHeight or NormalGoal in their Start, decides whether the goal is destroyed; a goal
 * sound and a particle burst follow. alreadyScored lets only the first hit count until
 * CanScoreAgain clears it.
 */
using UnityEngine;

public class CheckGoal : MonoBehaviour {

    public Player scoringPlayer;
    public System.Func<Player, bool> GoalHitFunc;
    public bool shrinks = true;

    public GameObject particlesPrefab;
    public Color particlesColor = Color.white;

    bool alreadyScored = false;

    ParticleSystem ps;

    void Awake()
    {
        // One particle object is made per goal in Awake and reused on every hit.
        GameObject p = (GameObject)Instantiate(particlesPrefab);
        ps = p.GetComponent<ParticleSystem>();
    }

    void OnCollisionEnter2D( Collision2D other )
    {
        if ( !alreadyScored && other.gameObject.CompareTag("Ball")) {

            alreadyScored = true;

            other.transform.GetComponent<BallController>().StopBall(true);

            // Without a handler the hit still sets alreadyScored and the ball stays stopped, but
            // no sound or particles play.
            if (GoalHitFunc == null)
            {
                Debug.LogError("No GoalHitAction provided!");
                return;
            }

            bool goalHeight = GoalHitFunc(scoringPlayer);

            if (goalHeight)
            {
                GameController.Instance.GoalDestroyed(this.gameObject);
            }

            AudioController.Instance.PlayRandomGoal();

            FireParticles(other.contacts[0]);

        }

    }

    void FireParticles( ContactPoint2D hitPoint )
    {
        if (GetComponent<SpriteRenderer>() != null)
        {
            particlesColor = GetComponent<SpriteRenderer>().color;
        }

        // Alpha is forced to 1 so a translucent goal sprite still gives opaque particles.
        particlesColor.a = 1;
        ps.startColor = particlesColor;
        ps.transform.position = hitPoint.point;
        // Aims the emitter's forward axis from the contact point toward a point one unit against
        // the contact normal.
        ps.transform.LookAt(hitPoint.point - hitPoint.normal);
        ps.Play();
    }

    public void CanScoreAgain()
    {
        alreadyScored = false;
    }
}
