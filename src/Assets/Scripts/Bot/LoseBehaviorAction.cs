/*
 * Lose transition: the predator drops its target, and its movement is stopped and replaced by
 * wandering around its rally point.
 */
using UnityEngine;

public class LoseBehaviorAction : TransitionBehaviorAction
{
	public override void Action (Fish source, params object[] args)
	{
		var predator = source as Predator;
		predator.LoseTarget ();
		
		predator.moveStrategy.Stop ();
		predator.moveStrategy = new WalkAriundStrategy (predator.rallyPointObj);
	}
}
