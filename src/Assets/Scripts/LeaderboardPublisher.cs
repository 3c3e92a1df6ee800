/*
 * Posts results to a leaderboard that comes from the serialized field or the property setter. If
 * none is set, OnCreate creates an OpenFeint adapter on Android and a Game Center adapter
 * otherwise. PostResult subscribes and then posts. Either outcome notifies Publisher listeners,
 * and OnPostFinished then removes all four handlers. OnDestroy also detaches them in case a post
 * is still pending.
 */
using UnityEngine;

public class LeaderboardPublisher : Publisher {
	[SerializeField]
	private Leaderboard leaderboardValue;

	public Leaderboard leaderboard {
		get {
			return leaderboardValue;
		}
		set {
			leaderboardValue = value;
		}
	}

	private void OnDestroy() {
		if(leaderboard == null) {
			return;
		}
		Unregister(leaderboard);
	}

	protected override void OnCreate() {
		if(leaderboardValue == null) {
			if(RuntimeAppInfo.current.platform == RuntimePlatform.Android) {
				leaderboardValue = Create<OpenFeintAndroidAdapter>();
			} else {
				leaderboardValue = Create<GameCenterAdapter>();
			}
		}
	}

	public override void PostResult(Statistic.Result result) {
		Register(leaderboard);
		leaderboard.Post(result);
	}

	private void Register(Leaderboard l) {
		l.onPosteSuccess += OnPostSuccess;
		// OnPostFinished is added after the notifying handler, and multicast delegates run in the
		// order they were added, so listeners are notified before unsubscribing.
		l.onPosteSuccess += OnPostFinished;
		l.onPostFailed += OnPostFailed;
		l.onPostFailed += OnPostFinished;
	}

	private void Unregister(Leaderboard l) {
		l.onPosteSuccess -= OnPostSuccess;
		l.onPosteSuccess -= OnPostFinished;
		l.onPostFailed -= OnPostFailed;
		l.onPostFailed -= OnPostFinished;
	}

	private void OnPostFailed(Leaderboard l) {
		NotifyFailed();
	}

	private void OnPostSuccess(Leaderboard l) {
		NotifyPosted();
	}

	private void OnPostFinished(Leaderboard l) {
		Unregister(l);
	}
}
