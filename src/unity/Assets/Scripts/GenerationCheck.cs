/*
 * A component whose Awake is empty, so attaching it changes nothing.
 */
using UnityEngine;

public class GenerationCheck : MonoBehaviour {
	void Awake() {
	}
}
