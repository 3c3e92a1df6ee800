/*
 * On Android only, creates the hardware-button listener, keeps it across scene loads and routes
 * back presses to OnBackClicked.
 */
using UnityEngine;

public class BackButtonController : MonoBehaviour {

	void Start() {
		if(RuntimeAppInfo.current.platform != RuntimePlatform.Android) {
			return;
		}
		HardwareButtons hardwareButtons = HardwareButtons.init();
		DontDestroyOnLoad(hardwareButtons);
		DontDestroyOnLoad(hardwareButtons);
		hardwareButtons.onBackClicked += OnBackClicked;
	}

	void OnBackClicked() {
	}
}
