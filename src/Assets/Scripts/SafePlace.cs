/*
 * Keeps every live SafePlace in a static list from Awake to OnDestroy. isPlayerInSafe tests the
 * player against each place in the list. On every physics step, each place raises
 * PredatorInSafePlace for each population predator inside it, but only when there are listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// an area where predators leave the diver alone
public class SafePlace : MonoBehaviour {
	public float radius;

	private static List<SafePlace> places = new List<SafePlace>();

	public static event Action<Predator> PredatorInSafePlace;

	public static bool isPlayerInSafe {
		get {
			Player player = Player.current;
			if(player != null) {
				foreach(SafePlace place in places) {
					if(place.isContain(player.position)) return true;
				}
			}
			return false;
		}
	}

	private bool isContain(Vector3 point) {
		// Squaring the radius avoids a square root: a radius of 20 takes squared distances under
		// 400.
		return (transform.position - point).sqrMagnitude < radius * radius;
	}

	void Awake() {
		places.Add(this);
	}

	void OnDestroy() {
		places.Remove(this);
	}

	void FixedUpdate() {
		if(PredatorInSafePlace == null || Population.current == null) return;

		foreach(Predator predator in Population.current.predatorFishes) {
			if(isContain(predator.position)) PredatorInSafePlace(predator);
		}
	}
}
