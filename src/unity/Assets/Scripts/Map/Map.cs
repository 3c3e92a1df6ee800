/*
 * Static facade over one PathFinder that is created in Awake. Every accessor returns null until
 * that Awake has run, so callers must handle null paths, zones and gate lists.
 */
using UnityEngine;

public class Map : MonoBehaviour {
	private static PathFinder pathFinder;

	void Awake() {
		pathFinder = new PathFinder();
	}

	public static Vector3[] GetPath(Vector3 from, Vector3 to) {
		return pathFinder != null ? pathFinder.getPath(from, to) : null;
	}

	public static Zone[] Zones() {
		return pathFinder != null ? pathFinder.mapZones : null;
	}

	public static Gate[] Gates() {
		return pathFinder != null ? pathFinder.mapGates : null;
	}

	public static Zone GetZone(Vector3 position) {
		return pathFinder != null ? pathFinder.getZone(position) : null;
	}
}
