/*
 * Each Job raises Saw for the first object, other than the owner, that lies strictly within the
 * radius, then stops.
 */
using UnityEngine;

public class CheckInRadius<T> : CheckBehavior<T> where T : IGameObject
{
	float area;
	Transform owner;

	public CheckInRadius(Transform owner, float radius, GetAroundObjects getArounfObjects) : base(getArounfObjects)
	{
		this.owner = owner;
		// The squared radius is stored so distances can be compared through sqrMagnitude with no
		// square root. For example, radius 3 gives 9.
		area = radius * radius;
	}

	public override void Job()
	{
		foreach(var o in getArounfObjects())
		{
			if(o.go.transform != owner)
			{
				if((o.go.transform.position - owner.position).sqrMagnitude < area)
				{
					See(o);
					break;
				}
			}
		}
	}
}
