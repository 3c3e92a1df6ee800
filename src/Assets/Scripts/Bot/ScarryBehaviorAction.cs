/*
 * Scare transition: the prey runs away from the predator in the first argument, using its own
 * distance value, and boosts.
 */
using UnityEngine;

public class ScarryBehaviorAction : TransitionBehaviorAction
{
	public override void Action (Fish source, params object[] args)
	{
		var prey = source as Prey;
		var predator = args [0] as IPredator;
		source.moveStrategy.Stop ();
		source.moveStrategy = new RunAwayStrategy (prey.rallyPointObj, predator.go.transform, prey.distance);
		prey.Boost ();
	}
}
