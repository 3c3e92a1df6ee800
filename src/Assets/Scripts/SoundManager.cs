/*
 * Plays the clips of the Clip enum through one manager object, found in the scene or created on
 * first use. Each play makes a child object with its own AudioSource, at volume 0 when
 * Game.current.mute is set and 1 otherwise. One-shot sources are tracked and destroyed in Update
 * once they stop playing. Looped sources are handed back to the caller and keep playing until
 * stopped, for example by FadeOut.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	public enum Clip {
		Click,
		Lightning,
		Oxygen,
		Breathe,
		HeartBeat,
		ClockTick,
		Health,
		Counter,
		RewardCounter,
		Shot,
		Boost,
		PredatorDeath,
		MaleHurt,
		Scary
	}

	// indexed by Clip
	public AudioClip[] clips = new AudioClip[0];

	private static SoundManager manager;

	private List<AudioSource> onceSources = new List<AudioSource>();

	private static SoundManager current {
		get {
			if(manager == null) {
				manager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}

			if(manager == null) {
				// A manager made here keeps its empty clips array, so every clip it plays gets a
				// null AudioClip through the length check in play.
				manager = new GameObject("SoundManager").AddComponent<SoundManager>();
			}

			return manager;
		}
	}

	public static AudioSource playOnce(Clip clip) {
		AudioSource source = current.play(clip, false);
		current.onceSources.Add(source);
		return source;
	}

	public static AudioSource playLoop(Clip clip) {
		return current.play(clip, true);
	}

	public static void FadeOut(AudioSource source, float time) {
		float volume = source.volume;
		Timer timer = Timer.Create<DummyTimer>(source.gameObject);
		timer.SetTime(time);
		timer.OnTick += (Timer t, float deltaTime) => {
			source.volume = volume * (1 - t.rate);
		};
		timer.OnTimeIsUp += (Timer t) => {
			t.Stop();
			source.Stop();
		};
	}

	private AudioSource play(Clip clip, bool loop) {
		GameObject go = new GameObject(clip.ToString());
		go.transform.parent = transform;

		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = (int)clip < clips.Length ? clips[(int)clip] : null;
		source.loop = loop;
		source.volume = Game.current.mute ? 0 : 1;
		source.Play();
		return source;
	}

	// a sound played once is removed when it has stopped
	private void Update() {
		// The loop runs backwards so that RemoveAt does not shift the next entry into the slot
		// just checked.
		for(int i = onceSources.Count - 1; i >= 0; i--) {
			AudioSource source = onceSources[i];
			if(source == null || !source.isPlaying) {
				if(source != null) Destroy(source.gameObject);
				onceSources.RemoveAt(i);
			}
		}
	}

	private void OnDestroy() {
		// Clearing the static makes the next call find or create a live manager instead of
		// returning the destroyed one.
		manager = null;
	}
}
