/*
 * Attaches a CheckTargetNear check on the predator's jaw and current target. Losing the target, or
 * SafePlace reporting this predator, finishes with loseBehaviors. Reaching the target finishes
 * with nearBehaviors.
 */
using UnityEngine;

public class PursueBehavior : FishBehavior
{
	public FishBehavior[] loseBehaviors;
	public FishBehavior[] nearBehaviors;
	
	Predator owner;
	CheckTargetNear ctnBehavior;
	
	protected override void OnActive (Fish source)
	{
		owner = source as Predator;
		// Requires the owner to be a Predator with a non-null target.
		ctnBehavior = new CheckTargetNear (owner, owner.rallyPointObj, owner.jaw, owner.target.go.transform);
		ctnBehavior.TargetLose += OnLoseTarget;
		ctnBehavior.TargetNear += OnNearTarget;
        SafePlace.PredatorInSafePlace += OnPredatorInSafe;
		
		if (null != preAction)
			preAction.Action (owner, owner.target.go.transform);
		
		owner.AddBehavior (ctnBehavior);
	}
	
	void OnLoseTarget ()
	{
		nextBehaviors = loseBehaviors;
		Finish (owner);
	}
	
	void OnNearTarget ()
	{
		nextBehaviors = nearBehaviors;
		Finish (owner);
	}
    
    void OnPredatorInSafe (Predator predator)
    {
        if (predator == owner) {
            OnLoseTarget();
        }
    }

	protected override void OnDeactive ()
	{
		owner.RemoveBehavior (ctnBehavior);
		ctnBehavior.TargetLose -= OnLoseTarget;
		ctnBehavior.TargetNear -= OnNearTarget;
        SafePlace.PredatorInSafePlace -= OnPredatorInSafe;
		ctnBehavior = null;
	}
	
	public override void OnPostAction ()
	{
		// Only the near outcome runs the post action; the check compares array references.
		if (nextBehaviors == nearBehaviors) {
			if (null != postAction) {
				postAction.Action (owner);
			}
		}
	}
}
