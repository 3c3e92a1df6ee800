/*
 * Hit transition: the fish in the first argument takes a hit from the source predator, using the
 * predator's damage value.
 */
using UnityEngine;

public class HitBehaviorAction : TransitionBehaviorAction
{
	public float demage = 0.0f;
	
	public override void Action (Fish source, params object[] args)
	{
		var predator = source as Predator;
		var fish = args [0] as IDamageable;
		fish.Hit (predator, predator.damage);
	}
}
