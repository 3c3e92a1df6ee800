/*
 * A state that waits for a predator to come within the given radius of the owner, then finishes
 * and passes that predator to the post action.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaitForPredators : FishBehavior
{
	public float radius;
	
	Fish owner;
	CheckBehavior<IPredator> capBehavior;
	IPredator predator;
	
	protected override void OnActive (Fish source)
	{
		owner = source;
		// The radius is measured from the owner's own transform; the pre action runs before the
		// check is added.
		capBehavior = new CheckInRadius<IPredator> (owner.transform, radius, GetPredators);
		capBehavior.Saw += OnSaw;
		
		if (null != preAction)
			preAction.Action (owner);
		
		owner.AddBehavior (capBehavior);
	}

	/// <summary>
	/// With no current population there is nothing to detect, so the state waits until something
	/// else deactivates it.
	/// </summary>
	IList<IPredator> GetPredators ()
	{
		if (null != Population.current)
			return Population.current.predators;
		return new IPredator[]{};
	}

	/// <summary>
	/// The predator is stored before Finish, because the post action inside Finish reads it.
	/// </summary>
	void OnSaw (IPredator predator)
	{
		this.predator = predator;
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
		if (null != postAction) {
			postAction.Action (owner, predator);
		}
	}
}
