/*
 * Moves a fish away from a danger by setting its rally point to one waypoint at a time. The
 * waypoints come from a map path that leads to the point reached through the current zone's gate
 * closest to the danger. The constructor sets the first waypoint at once. Each later timer tick
 * moves on to the next waypoint only after the rally point has been reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayStrategy : FishMovementStrategy
{
	float sqrDistance;
	LinkedList<Vector3> points;
	Transform danger;

	public RunAwayStrategy(RallyPoint rallyPoint, Transform danger, float distance) : base(rallyPoint)
	{
		this.danger = danger;
		sqrDistance = distance * distance;
		points = new LinkedList<Vector3>();

		// A null timer skips the reached-yet check below, so the first waypoint is set straight
		// away.
		OnDelayEnded(null, 0f);
	}

	protected override void OnDelayEnded(Timer t, float deltaTime)
	{
		if(!rallyPoint.isNear() && t != null)
			return;

		// Builds a new path only when the queue is empty. If no path is found, it returns and the
		// rally point stays where it is.
		while(points.Count == 0)
		{
			// A missing danger is treated as the world origin.
			var path = Map.GetPath(rallyPoint.ownerTransform.position, GetSafePlace(rallyPoint.ownerTransform.position, danger == null ? Vector3.zero : danger.position));

			if(path == null || path.Length == 0)
				return;

			points = new LinkedList<Vector3>(path);
		}

		rallyPoint.position = points.First.Value;
		points.RemoveFirst();
	}

	public static Vector3 GetSafePlace(Vector3 from, Vector3 danger)
	{
		var divingZone = Map.GetZone(from);

		if(divingZone != null)
		{
			Gate curGate = null;
			float minDist = float.PositiveInfinity;

			foreach(Gate gate in divingZone.gates)
			{
				float magn = Vector3.Magnitude(danger - gate.position);
						
				if(magn < minDist)
				{
					curGate = gate;
					minDist = magn;
				}
			}

			if(curGate != null)
			{
				return divingZone.findThroughGate(curGate, 2).point;
			}
		}

		// With no zone, or a zone that has no gates, the fish's current position is used as the
		// target.
		return from;
	}

	bool IsDangerNear()
	{
		return (rallyPoint.ownerTransform.position - danger.position).sqrMagnitude < sqrDistance;
	}
}
