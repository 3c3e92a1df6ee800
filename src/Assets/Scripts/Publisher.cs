/*
 * Base for result publishers. Subclasses post in PostResult and report with NotifyPosted or
 * NotifyFailed, which raise events only when there are subscribers.
 */
using UnityEngine;

public abstract class Publisher : CreatableSingleton {
	public event System.Action<Publisher> onPosted;
	public event System.Action<Publisher> onFailed;

	protected Publisher() {}
	public abstract void PostResult(Statistic.Result result);

	protected void NotifyPosted() {
		if(onPosted != null) {
			onPosted(this);
		}
	}

	protected void NotifyFailed() {
		if(onFailed != null) {
			onFailed(this);
		}
	}
}
