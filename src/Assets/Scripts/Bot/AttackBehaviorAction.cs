/*
 * Attack transition: the predator attacks the fish given as the first argument, then its movement
 * is replaced by pursuit of that fish.
 */
using UnityEngine;

public class AttackBehaviorAction : TransitionBehaviorAction
{
	public override void Action (Fish source, params object[] args)
	{
		var fish = args [0] as IDamageable;
		var predator = source as Predator;
		predator.Attack (fish);
		predator.moveStrategy.Stop ();
		predator.moveStrategy = new PursueStrategy (predator.rallyPointObj, predator.jaw, fish.go.transform);
	}
}
