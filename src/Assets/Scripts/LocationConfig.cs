using UnityEngine;

// fish of the current location and how many of each kind live there
public class LocationConfig : MonoBehaviour {
	public Fish.Type[] fishes;
	public Fish.Type[] preys;
	public Fish.Type[] predators;
	public Fish.Type[] additionals;

	public int preysCount;
	public int predatorsCount;
	public int additionalsCount;

	private static LocationConfig config;

	public static LocationConfig current {
		get {
			if(config == null) {
				config = FindObjectOfType(typeof(LocationConfig)) as LocationConfig;
			}
			return config;
		}
	}
}
