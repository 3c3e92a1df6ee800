/*
 * A map gate joining zones: init stores its index and registers the gate with each of its zones,
 * and the lookups below find a zone shared with another gate or the zone on the far side.
 */
using UnityEngine;

public class Gate : AObject {
	public Zone[] zones;
	public float radius;
	public Color color;
	
	private int gateIndex; 

	public int index {
		get { return gateIndex; }
	}

	public Vector3 point {
		get { return randomPoint(radius); }
	}

	void OnDrawGizmosSelected() {
        Gizmos.color = color;

		Gizmos.DrawWireSphere(transform.position, radius);

        Gizmos.color = Color.yellow;
		foreach (Zone zone in zones) {
			if(zone != null) {
				Gizmos.DrawLine(transform.position, zone.gameObject.transform.position);
			}
		}
	}

	public void init(int index) {
		gateIndex = index;
		foreach (Zone zone in zones) {
			zone.addGate(this);
		}
	}

	/// <summary>
	/// Returns the first zone found in both gates' lists, or null when they share none.
	/// </summary>
	public Zone getOverallZone(Gate gate) {
		foreach (Zone zone in zones) {
			foreach (Zone zone2 in gate.zones) {
				if(zone == zone2) {
					return zone;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first listed zone other than arg, or null when every zone equals arg.
	/// </summary>
	public Zone getAnotherZone(Zone arg) {
		foreach (Zone zone in zones) {
			if(zone != arg) {
				return zone;
			}
		}
		return null;
	}
}
