using UnityEngine;
using System;

// the water of the level: the diver may rise a little over the surface and dive down to the bottom limit
public class Environment : MonoBehaviour {
	public float waterLevel;
	public float aboveWater = 10;
	public float belowWater = 500;

	private static Environment environment;
	private static bool above;

	// true when the diver goes under water, false when he comes out
	public static event Action<bool> UnderWater;

	// height of the surface
	public static float water {
		get { return environment.waterLevel; }
	}

	// how high over the surface the diver may rise
	public static float minDistance {
		get { return environment.aboveWater; }
	}

	// how deep under the surface the diver may dive
	public static float maxDistance {
		get { return environment.belowWater; }
	}

	public static bool isAboveWater {
		get { return above; }
	}

	public static Vector3 CheckPosition(Vector3 position) {
		position.y = Mathf.Clamp(position.y, water - maxDistance, water + minDistance);

		if(above != position.y > water) {
			above = !above;
			if(UnderWater != null) UnderWater(!above);
		}
		return position;
	}

	void Awake() {
		environment = this;
		// counted as above until the first check, so a diver starting under water is reported in it
		above = true;
	}

	void OnDestroy() {
		environment = null;
		UnderWater = null;
	}
}
