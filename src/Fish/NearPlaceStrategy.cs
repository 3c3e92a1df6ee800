/*
 * Moves a fish's rally point to the point of the closest zone that does not already contain the
 * fish. It does this at creation and again whenever the rally point is reached.
 */
using UnityEngine;

public class NearPlaceStrategy : FishMovementStrategy
{
	public NearPlaceStrategy(RallyPoint rallyPoint) : base(rallyPoint)
	{
		// A null timer forces the first placement straight away, without waiting for a tick.
		OnDelayEnded(null, 0f);
	}

	protected override void OnDelayEnded(Timer t, float deltaTime)
	{
		if(rallyPoint.isNear() || t == null)
			rallyPoint.position = NearestPointInZone(rallyPoint.ownerTransform.position);
	}

	public static Vector3 NearestPointInZone(Vector3 position)
	{
		Vector3 nearestPoint = Vector3.zero;
		float minDistance = float.PositiveInfinity;

		// Zones are compared by distance to their position, but the chosen zone's point is
		// returned. If no zone qualifies, the result stays Vector3.zero.
		foreach(Zone zone in Map.Zones())
		{
			var distance = (position - zone.position).magnitude;

			if(distance < minDistance && !zone.isContain(position))
			{
				minDistance = distance;
				nearestPoint = zone.point;
			}
		}

		return nearestPoint;
	}
}
