/*
 * Listens to the owner's GetHit. The first hit that leaves the fish alive records the attacker and
 * finishes the behavior.
 */
using UnityEngine;

public class WaitForHit : FishBehavior
{
	Fish owner;
	IPredator predator;
	
	protected override void OnActive (Fish source)
	{
		owner = source;
		owner.GetHit += OnGetHit;
		if (null != preAction)
			preAction.Action (owner);
	}
	
	void OnGetHit (Fish source, IPredator predator)
	{
		// Fatal hits are ignored because Hit has already lowered health.
		if (owner.healthValue <= 0) {
			return;
		}
		this.predator = predator;
		Finish (owner);
	}
	
	protected override void OnDeactive ()
	{
		if (null != owner) {
			owner.GetHit -= OnGetHit;
		}
	}
	
	public override void OnPostAction ()
	{
		if (null != postAction) {
			postAction.Action (owner, predator);
		}
	}
}
