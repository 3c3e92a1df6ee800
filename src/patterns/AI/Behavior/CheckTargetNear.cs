/*
 * On each call, raises TargetLose if the target is gone or the predator isn't boosting. Otherwise
 * it raises TargetNear once the jaw is near the rally point.
 */
using UnityEngine;
using System;

public class CheckTargetNear : IBehavior
{
	RallyPoint rallyPoint;
	Transform target;
	Transform jaw;
	Fish predator;

	public event Action TargetNear;
	public event Action TargetLose;

	public CheckTargetNear(Fish predator, RallyPoint rallyPoint, Transform jaw, Transform target)
	{
		this.rallyPoint = rallyPoint;
		this.target = target;
		this.jaw = jaw;
		this.predator = predator;
	}

	public void Job()
	{
		if(target == null || !predator.isBoost)
		{
			if(TargetLose != null)
				TargetLose();
			return;
		}

		if(rallyPoint.isNear(jaw.position) && TargetNear != null)
			TargetNear();
	}
}
