/*
 * A state that waits until the owner notices any damageable fish around it, then finishes and
 * hands that fish to the post action.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookingForAllFish : FishBehavior
{
	Fish owner;
	CheckBehavior<IDamageable> capBehavior;
	IDamageable sowFish;
	
	/// <summary>
	/// A new check is built on each activation, and the pre action runs before that check is
	/// attached to the owner.
	/// </summary>
	protected override void OnActive (Fish source)
	{
		owner = source;
		capBehavior = new CheckAround<IDamageable> (owner, GetAll);
		capBehavior.Saw += OnSaw;
		
		if (null != preAction)
			preAction.Action (owner);
		
		owner.AddBehavior (capBehavior);
	}

	/// <summary>
	/// With no current population the check gets an empty list, so nothing can be seen.
	/// </summary>
	IList<IDamageable> GetAll ()
	{
		if (null != Population.current)
			return Population.current.all;
		return new IDamageable[]{};
	}
	
	/// <summary>
	/// The fish is stored before Finish because OnPostAction, called from inside Finish, passes it
	/// on.
	/// </summary>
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
		if (null != postAction) {
			postAction.Action (owner, sowFish);
		}
	}
}
