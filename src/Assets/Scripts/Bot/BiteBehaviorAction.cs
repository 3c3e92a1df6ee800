/*
 * Bite transition: the predator bites, then its current movement is stopped and replaced by
 * wandering around its rally point.
 */
using UnityEngine;

public class BiteBehaviorAction : TransitionBehaviorAction
{
	public override void Action (Fish source, params object[] args)
	{
		var predator = source as Predator;
		predator.Bite ();
		
		predator.moveStrategy.Stop ();
		predator.moveStrategy = new WalkAriundStrategy (predator.rallyPointObj);
	}
}
