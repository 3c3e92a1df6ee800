/*
 * Spherical navigation area with a list of the gates attached to it. isContain compares the
 * squared distance against the squared radius, which is cached once in onAwake. addGate grows the
 * gate list. findThroughGate walks across neighbouring zones through their gates a given number of
 * steps.
 */
using UnityEngine;
using System.Collections;

public class Zone : AObject {
	public Color color;
	public float radius;
	
	private float zoneRadius;

	private Gate[] zoneGates = new Gate[0];

	public Gate[] gates {
		get { return zoneGates; }
	}

	public Vector3 point {
		get { return randomPoint(radius); }
	}

	private Gate randomGate {
		get { return zoneGates[Random.Range(0, zoneGates.Length)]; }
	}

	protected override void onAwake() {
		// Computed only here, so later changes to radius affect the gizmo and point but not
		// isContain.
		zoneRadius = radius * radius;
	}

	void OnDrawGizmosSelected() {
        Gizmos.color = color;
		Gizmos.DrawWireSphere(transform.position, radius);
	}

	public void addGate(Gate gate) {
		// Rebuilds the array on every call; adding the same gate twice stores it twice.
		ArrayList arrayList = new ArrayList(zoneGates);
		arrayList.Add(gate);
		zoneGates = (Gate[])arrayList.ToArray(typeof(Gate));
	}

	public bool isContain(Vector3 point) {
		return (position - point).sqrMagnitude < zoneRadius;
	}
	
	public Gate getAnotherGate(Gate arg) {
		foreach(Gate gate in zoneGates) {
			if(gate != arg) {
				return gate;
			}
		}
		return null;
	}

	/// <summary>
	/// Each step exits through the given gate into the zone on its other side, then continues from
	/// that zone's first other gate. With path 2 it crosses up to two zones and stops early,
	/// returning the current zone, when a gate or neighbour is null.
	/// </summary>
	public Zone findThroughGate(Gate gate, int path) {
		if(gate != null && path > 0) {
			Zone zone = gate.getAnotherZone(this);
			if(zone != null) {
				return zone.findThroughGate(zone.getAnotherGate(gate), path - 1);
			}
		}
		return this;
	}
}
