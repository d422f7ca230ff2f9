/*
 * Connects CheckGoal to GameController.PlayerScored, whose return value decides whether the goal
 * is destroyed.
 */
using UnityEngine;

public class NormalGoal : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<CheckGoal>().GoalHitFunc = GoalHitFunc;
	}
	
    bool GoalHitFunc(Player player)
    {
        return GameController.Instance.PlayerScored(player);
    }
}
