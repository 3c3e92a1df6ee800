/*
 * A state that waits until the owner notices a prey around it, then finishes and passes that prey
 * to the post action.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookingForPreys : FishBehavior
{
	Fish owner;
	CheckBehavior<IPrey> capBehavior;
	IPrey prey;
	
	/// <summary>
	/// A fresh check is created on each activation; the pre action runs before the check is added
	/// to the owner.
	/// </summary>
	protected override void OnActive (Fish source)
	{
		owner = source;
		
		capBehavior = new CheckAround<IPrey> (owner, GetPreys);
		capBehavior.Saw += OnSaw;
		
		if (null != preAction)
			preAction.Action (owner);
		
		owner.AddBehavior (capBehavior);
	}

	/// <summary>
	/// An empty array when no population exists means the check finds nothing.
	/// </summary>
	IList<IPrey> GetPreys ()
	{
		if (null != Population.current)
			return Population.current.preys;
		return new IPrey[]{};
	}
	
	/// <summary>
	/// The prey is stored first because Finish calls OnPostAction, which reads it.
	/// </summary>
	void OnSaw (IPrey prey)
	{
		this.prey = prey;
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
			postAction.Action (owner, prey);
		}
	}
}
