/*
 * Base for checks that scan objects from a supplied list delegate and report a match through the
 * Saw event.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public abstract class CheckBehavior<T> : IBehavior where T : IGameObject
{
	public delegate IList<T> GetAroundObjects();

	protected GetAroundObjects getArounfObjects;

	public event Action<T> Saw;

	public abstract void Job();

	public CheckBehavior(GetAroundObjects getArounfObjects)
	{
		this.getArounfObjects = getArounfObjects;
	}

	protected void See(T obj)
	{
		// Saw is raised only when it has subscribers.
		if(Saw != null)
			Saw(obj);
	}
}
