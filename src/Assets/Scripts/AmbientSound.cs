using UnityEngine;

// the looped background sound of the scene, on the object with its AudioSource
public class AmbientSound : MonoBehaviour {
	private AudioSource source;

	public static bool pause {
		set {
			foreach(AmbientSound ambient in FindObjectsOfType(typeof(AmbientSound))) {
				if(value) ambient.source.Pause();
				else ambient.source.Play();
			}
		}
	}

	private void Awake() {
		source = GetComponent<AudioSource>();
	}

	private void Start() {
		source.loop = true;
		source.volume = Game.current.mute ? 0 : 1;
		source.Play();
	}
}
