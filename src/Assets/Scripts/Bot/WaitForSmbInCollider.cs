/*
 * A state that waits for any damageable fish within the radius of a given point, then finishes.
 * The post action runs only by chance.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaitForSmbInCollider : FishBehavior
{
	public Transform point;
	public float radius;
	public float p = 0.5f;
	
	Fish owner;
	CheckBehavior<IDamageable> capBehavior;
	IDamageable sowFish;
	
	protected override void OnActive (Fish source)
	{
		owner = source;
		// The check is centred on point, not on the owner, so it can watch a spot such as a mouth
		// or a trap.
		capBehavior = new CheckInRadius<IDamageable> (point, radius, GetAll);
		capBehavior.Saw += OnSaw;
		
		if (null != preAction)
			preAction.Action (owner);
		
		owner.AddBehavior (capBehavior);
	}
	
	IList<IDamageable> GetAll ()
	{
		if (null != Population.current)
			return Population.current.all;
		return new IDamageable[]{};
	}
	
	void OnSaw (IDamageable fish)
	{
		sowFish = fish;
		Finish (owner);
	}

	protected override void OnDeactive ()
	{
		owner.RemoveBehavior (capBehavior);
		capBehavior.Saw -= OnSaw;
		capBehavior = null;
	}
	
	public override void OnPostAction ()
	{
		// p is a chance in the range 0 to 1. With p = 0.5, about half of all detections run the
		// post action. With p = 0, Random.value is never below it. A skipped post action still
		// lets the next states activate.
		if (null != postAction && Random.value < p) {
			postAction.Action (owner, sowFish);
		}
	}
}
