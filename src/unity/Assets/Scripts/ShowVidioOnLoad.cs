/*
 * Unless the level is resumed, plays a full-screen movie with sound muted and removes itself after
 * time seconds; OnDestroy restores the saved mute setting in either case.
 */
using UnityEngine;

public class ShowVidioOnLoad : MonoBehaviour {
	private bool mute;

	public float time = 27;
	private string vidioName = "Scene_Final.mp4";

	void Awake() {
		// Saved before muting so that OnDestroy can restore it.
		mute = Game.current.mute;

		if(Level.current.param != Level.Param.Resume) {
			Handheld.PlayFullScreenMovie(vidioName, Color.black,
            	FullScreenMovieControlMode.Hidden,
            	FullScreenMovieScalingMode.AspectFill);
			Game.current.mute = true;

			ClockTimer timer = Timer.Create<ClockTimer>(gameObject);
			timer.SetTime(time);
			timer.OnTimeIsUp += (Timer t) => {
				t.Stop();
				Destroy(this);
			};
		} else {
			Destroy(this);
		}
	}

	void OnDestroy() {
		Game.current.mute = mute;
	}
}
