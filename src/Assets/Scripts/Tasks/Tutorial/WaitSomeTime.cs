/*
 * A tutorial step that completes when a timer of time seconds, started in Register, runs out;
 * UnRegister stops the timer.
 */
using UnityEngine;

public class WaitSomeTime : TutorialTask {
	public float time = 3f;
	private Timer timer;

	public override void Register () {
		base.Register ();
		timer = Timer.Create<DummyTimer>(gameObject);
		timer.SetTime(time);
		timer.OnTimeIsUp += delegate {
			taskCompleted(this);
		};
	}

	public override void UnRegister () {
		base.UnRegister ();
		timer.Stop();
	}
}
