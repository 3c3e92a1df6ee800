/*
 * Picks the predator whose target is this fish, the last match winning, or falls back to
 * Player.current. It hands that predator to preAction and finishes once CheckBoost reports true.
 */
using UnityEngine;

public class RunAwayBehavior : FishBehavior
{
	IPredator predator;
	Fish owner;
	EventBehavior eventBehavior;
	
	protected override void OnActive (Fish source)
	{
		owner = source;
		eventBehavior = new EventBehavior (CheckBoost);
		eventBehavior.EventHappened += OnEventHappened;
		if (null != Population.current) {
			foreach (var predator in Population.current.predatorFishes) {
				if (null != predator.target && null != predator.target.go && predator.target.go.GetInstanceID () == owner.gameObject.GetInstanceID ()) {
					this.predator = predator;
				}
			}
		}
		if (null == predator) {
			predator = Player.current;
		}
		if (null != preAction)
			preAction.Action (owner, predator);
		owner.AddBehavior (eventBehavior);
	}
	
	/// <summary>
	/// True only when the predator is gone or out of sight and the boost has run out.
	/// </summary>
	bool CheckBoost ()
	{
		if (null != predator && null != predator.go && owner.CanSee (predator.go.transform)) {
			return false;
		}
		return !owner.isBoost;
	}
	
	void OnEventHappened ()
	{
		Finish (owner);
	}
	
	protected override void OnDeactive ()
	{
		owner.RemoveBehavior (eventBehavior);
		eventBehavior.EventHappened -= OnEventHappened;
		eventBehavior = null;
	}
	
	public override void OnPostAction ()
	{
		if (null != postAction) {
			postAction.Action (owner);
		}
	}
}
