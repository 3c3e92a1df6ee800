/*
 * Holds two assignable materials; its empty Awake uses neither of them.
 */
using UnityEngine;

public class GenerationCheckForWater : MonoBehaviour {

	public Material bad;
	public Material good;
	
	void Awake() {
	}
}
