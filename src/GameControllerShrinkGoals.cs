/*
 * Extends the base game controller: it caches each goal's GoalHeight in Awake, resets every
 * obstacle before the base score reset, and resets both goal heights before the base fresh-start
 * setup.
 */
using UnityEngine;

public class GameControllerShrinkGoals : GameControllerBase {

	public RotateObstacle[] obstacles;

	GoalHeight p1GoalHeight;
	GoalHeight p2GoalHeight;

	protected override void Awake ()
	{
		base.Awake();

		p1GoalHeight = p1Goal.GetComponent<GoalHeight>();
		p2GoalHeight = p2Goal.GetComponent<GoalHeight>();
	}

	public override void ResetAfterScore (bool doReset = false)
	{
		foreach (var obs in obstacles) {
			obs.DoReset();
		}

		base.ResetAfterScore(doReset);
	}

	public override void SetupForFreshStart ()
	{
		p1GoalHeight.DoReset();
		p2GoalHeight.DoReset();

		base.SetupForFreshStart ();
	}
}
