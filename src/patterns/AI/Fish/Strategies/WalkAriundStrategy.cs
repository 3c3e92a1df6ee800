/*
 * Wanders a fish through the same one-waypoint-per-tick queue as the run-away strategy. Its
 * destination is the point of a random zone that doesn't contain the fish. A second helper picks
 * the zone holding the fewest fish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class WalkAriundStrategy : FishMovementStrategy
{
	LinkedList<Vector3> points;

	public WalkAriundStrategy(RallyPoint rallyPoint) : base(rallyPoint)
	{
		points = new LinkedList<Vector3>();

		OnDelayEnded(null, 0f);
	}

	protected override void OnDelayEnded(Timer t, float deltaTime)
	{
		if(!rallyPoint.isNear() && t != null)
			return;

		while(points.Count == 0)
		{
			var path = Map.GetPath(rallyPoint.ownerTransform.position, RamdomPointOnMap(rallyPoint.ownerTransform.position));

			if(path == null || path.Length == 0)
				return;

			points = new LinkedList<Vector3>(path);
		}

		rallyPoint.position = points.First.Value;
		points.RemoveFirst();
	}

	public static Vector3 RamdomPointOnMap(Vector3 from)
	{
		var zones = Map.Zones();

		// Keeps drawing until it finds a zone that doesn't contain from, so it returns only if
		// such a zone exists.
		while(true)
		{
			int index = UnityEngine.Random.Range(0, zones.Length);

			if(zones[index].isContain(from))
				continue;

			return zones[index].point;
		}
	}

	public static Vector3 OptimalPointOnMap(Vector3 from)
	{
		var zones = Map.Zones();
		// Counts over a copy of the fish list taken up front.
		var population = new ArrayList(Population.current.fishes);
		var countArr = new int[zones.Length];

		for(int i = 0; i < zones.Length; i++)
		{
			var zone = zones[i];

			foreach(Fish fish in population)
			{
				if(zone.isContain(fish.position))
					countArr[i]++;
			}
		}

		// The count starts at the configured total of fish, and only a strictly lower count
		// replaces it, so ties keep the earlier zone. For example, counts {3,1,1} with a total of
		// 5 give index 1. If no zone is below the total, zone 0 is chosen.
		var minPlace = LocationConfig.current.preysCount +
			LocationConfig.current.predatorsCount;

		int optimalIndex = 0;

		for(int i = 0; i < countArr.Length; i++)
		{
			if(countArr[i] < minPlace)
			{
				minPlace = countArr[i];
				optimalIndex = i;
			}
		}

		return zones[optimalIndex].point;
	}
}
