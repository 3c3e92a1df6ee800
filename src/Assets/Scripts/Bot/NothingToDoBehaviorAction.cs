/*
 * Idle transition for any fish: it stops the current movement and wanders around the rally point.
 */
using UnityEngine;

public class NothingToDoBehaviorAction : TransitionBehaviorAction
{
	public override void Action (Fish owner, params object[] args)
	{
		owner.moveStrategy.Stop ();
		owner.moveStrategy = new WalkAriundStrategy (owner.rallyPointObj);
	}
}
