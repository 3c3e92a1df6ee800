/*
 * Each frame, moves this object onto the target's horizontal position and keeps its own height.
 */
using UnityEngine;

public class Follow : MonoBehaviour {

	public Transform target;

	void Update() {
		Vector3 translation = target.position - transform.position;
		translation.y = 0;
		transform.position += translation;
	}
}
