/*
 * Letterboxes or pillarboxes every listed camera to the reference aspect ratio, and removes itself
 * unless the screen proportion is FREE.
 */
using UnityEngine;

public class FreeCamera : MonoBehaviour {
	[SerializeField]
	Camera[] cameras = new Camera[0];

	[SerializeField]
	Vector2 etalonProportion = Vector2.one;

	void Awake() {
		if(ScreenInfo.current.proportion != ScreenInfo.Proportion.FREE) {
			Destroy(gameObject);
		}
	}

	void Start() {
		Rect rect = new Rect(0, 0, 1, 1);

		float width  = Screen.width / etalonProportion.x;
		float height = Screen.height / etalonProportion.y;

		// Example: ratio 16x9 on 1024x768 gives width 64 and height 85.3, so the bars go top and
		// bottom with rect.height 0.75 and y 0.125.
		if(height > width) {
			rect.height = width * etalonProportion.y/Screen.height;
			rect.y = (1 - rect.height) / 2;
		} else {
			rect.width = height * etalonProportion.x/Screen.width;
			rect.x = (1 - rect.width) / 2;
		}
		
		foreach (Camera cam in cameras) {
			cam.rect = rect;
		}
	}
}
