/*
 * Builds a gate-level route map from the scene's tagged Gate and Zone objects and answers path
 * queries between world positions. The constructor numbers the gates, precomputes one gate-to-gate
 * Path for every ordered pair into a flat Matrix, then collects the zones. A query resolves both
 * endpoints to zones and returns the destination alone when they share a zone. Otherwise it tries
 * every gate of the start zone against every gate of the end zone and keeps the cheapest
 * combination. The result lists gate points followed by the destination.
 */
using UnityEngine;
using System.Collections;

public class PathFinder {
	private Gate[] gates;
	private Zone[] zones;
	private Matrix matrix;

	public PathFinder() {
		GameObject[] items = GameObject.FindGameObjectsWithTag(Tags.Gate);
		gates = new Gate[items.Length];
		for(int i =0; i < items.Length; i++) {
			// init(i) gives each gate the index that later serves as both its parents slot and its
			// Matrix coordinate, so numbering must finish before any findPath call.
			gates[i] = (Gate) items[i].GetComponent(typeof(Gate));
			gates[i].init(i);
		}

		matrix = new Matrix(gates.Length, gates.Length);
		for(int i = 0; i < gates.Length; i++) {
			for(int j = 0; j < gates.Length; j++) {
				// Every ordered pair is filled, including a gate with itself, which yields a
				// one-gate path of distance 0.
				matrix.put(i, j, findPath(gates[i], gates[j]));
			}
		}

		items = GameObject.FindGameObjectsWithTag(Tags.Zone);
		zones = new Zone[items.Length];
		for(int i =0; i < items.Length; i++) {
			zones[i] = (Zone) items[i].GetComponent(typeof(Zone));
		}
	}

	public Zone[] mapZones {
		get { return zones; }
	}

	public Gate[] mapGates {
		get { return gates; }
	}

	/// <summary>
	/// Containment wins first. If no zone contains the point, the nearest zone by distance to its
	/// edge is chosen; a point 10 units from a zone of radius 4 scores 6. The result is null only
	/// when there are no zones.
	/// </summary>
	public Zone getZone(Vector3 point) {

		foreach (Zone zone in zones) {
			if(zone.isContain(point)) {
				return zone;
			}
		}

		float distance = float.PositiveInfinity;
		Zone nearest = null;

		foreach (Zone zone1 in zones) {
			float edgeDistance = Vector3.Distance(zone1.position, point) - zone1.radius;
			if(edgeDistance < distance) {
				distance = edgeDistance;
				nearest = zone1;
			}
		}
		return nearest;
	}


	public Vector3[] getPath(Vector3  from, Vector3 to) {
		Zone zoneFrom = getZone(from);
		Zone zoneTo = getZone(to);

		if(zoneFrom != null && zoneTo != null) {
			if(zoneFrom == zoneTo) {
				return new Vector3[] {to};
			}
			return getPath(new WorldPoint(zoneFrom, from), new WorldPoint(zoneTo, to));
		}
		return null;
	}

	/// <summary>
	/// Cost is the distance from the start to the first gate, plus the precomputed gate path, plus
	/// the distance from the last gate to the destination. Gate pairs without a path are skipped,
	/// and the result is null if none connect.
	/// </summary>
	public Vector3[] getPath(WorldPoint from, WorldPoint to) {
		Path optimal = null, near = null;
		float distance = float.PositiveInfinity, to_gate_dist;

		foreach (Gate gate2 in to.zone.gates) {
			to_gate_dist = Vector3.Distance(gate2.position, to.position);
			foreach (Gate gate1 in from.zone.gates) {
				near = matrix.get(gate1.index, gate2.index);
				if(near != null) {
					float dist = near.distance + to_gate_dist + Vector3.Distance(gate1.position, from.position);
					if(dist < distance) {
						optimal = near;
						distance = dist;
					}
				}
			}
		}
		if(optimal != null) {
			return optimal.getPoints(to.position);
		}
		return null;
	}
	
	/// <summary>
	/// Depth-first search that treats opens as a stack and links gates that share a zone, recording
	/// each gate's parent. A closed gate stays in opens, which blocks re-adding it, and is dropped
	/// when it comes back on top. Each time the target is popped, a candidate chain is rebuilt from
	/// parents. The shortest candidate is returned, or null if the target was never reached.
	/// </summary>
	private Path findPath(Gate from, Gate to) {
		ArrayList possiblePahts = new ArrayList();
		ArrayList opens = new ArrayList();
		ArrayList closes = new ArrayList();
		Gate[] parents = new Gate[gates.Length];

		opens.Add(from);

		while (opens.Count != 0) {
			Gate close = (Gate)opens[opens.Count - 1];

			if(closes.Contains(close)) {
				opens.Remove(close);
			} else {
				if(close != to) {
					foreach (Zone zone in close.zones) {
						foreach (Gate node_down in zone.gates) {
							if(node_down != close && !opens.Contains(node_down)) {
								parents[node_down.index] = close;
								opens.Add(node_down);
							}
						}
					}
					closes.Add(close);
				} else {
					ArrayList array = new ArrayList();
					Gate node_up = close;
					do {
						array.Add(node_up);
						node_up = parents[node_up.index];
					} while(node_up != null);
					possiblePahts.Add(new Path(array));
					opens.Remove(close);
				}
			}
		}
		
		Path settle = null;
		float optimal = float.PositiveInfinity;
		
		foreach (Path p in possiblePahts) {
			if(p.distance < optimal) {
				settle = p;
				optimal = p.distance;
			}
		}
		return settle;
	}
	
	private class Matrix {
		private int height;

		private Path[] array;

		public Matrix(int width, int height) {
			this.height = height;
			array = new Path[width * height];
		}

		public void put(int x, int y, Path path) {
			// Row-major layout with one row per y; with 3 gates, get(1,2) reads slot 2*3+1 = 7.
			array[y * height + x] = path;
		}
		public Path get(int x, int y) {
			return array[y * height + x];
		}
	}
	
	private class Path {
		public float distance;
		public Gate[] gates;

		public Path(ArrayList array) {
			int size = array.Count;
			gates = new Gate[size];

			for(int i = 0; i < size; i++) {
				// The parent walk collects gates from target back to start, so they are reversed
				// here into travel order.
				gates[i] = (Gate) array[size - 1 - i];
			}

			distance = 0;

			// Sums the gaps between consecutive gates; a single-gate path has distance 0.
			for(int i = 0; i <gates.Length - 1; i++) {
				distance += Vector3.Distance(gates[i].position, gates[i+1].position);
			}
		}

		public Vector3[] getPoints(Vector3 to) {
			// One extra slot holds the final destination after the gate points.
			Vector3[] points = new Vector3[gates.Length + 1];
			for(int i = 0; i < gates.Length; i++) {
				points[i] = gates[i].point;
			}
			points[points.Length - 1] = to;
			return points;
		}
	}
}

/// <summary>
/// Pairs a world position with the zone already resolved for it, which saves a second zone lookup
/// during path cost evaluation.
/// </summary>
public class WorldPoint {
	private Zone pointZone;
	private Vector3 pointPosition;

	public WorldPoint(Zone argZone, Vector3 argPoint) {
		pointZone = argZone;
		pointPosition = argPoint;
	}

	public Vector3 position {
		get { return pointPosition; }
	}

	public Zone zone {
		get { return pointZone; }
	}
}
